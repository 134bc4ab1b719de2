// Stand-in for protobuf-net's IProtoSerializer, which the package keeps internal: the interface that
// the library fragment src/ProtoBuf/Serializers/ProtoDecoratorBase.cs implements. Nothing calls it.
namespace ProtoBuf.Serializers
{
    public interface IProtoSerializer
    {
    }
}
