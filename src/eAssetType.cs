/// <summary>
/// Prefab is 0 and Framework is 12. Values follow declaration order, so inserting a member shifts
/// every later value and any stored value.
/// </summary>
public enum eAssetType {
    /// <summary>
    /// Unity预制体
    /// </summary>
    Prefab,
    /// <summary>
    /// 文本
    /// </summary>
    Text,
    /// <summary>
    /// 角色
    /// </summary>
    Character,
    /// <summary>
    /// 特效
    /// </summary>
    Effect,
    /// <summary>
    /// 贴图(单张)
    /// </summary>
    Texture,
    /// <summary>
    /// 音频
    /// </summary>
    Audio,
    /// <summary>
    /// 动画
    /// </summary>
    Anim,
    /// <summary>
    /// UI界面
    /// </summary>
    UI,
    /// <summary>
    /// Unity资源包
    /// </summary>
    AssetBundle,
    /// <summary>
    /// 本地化
    /// </summary>
    Localization,
    /// <summary>
    /// Shader
    /// </summary>
    Shader,
    /// <summary>
    /// UpdateFile
    /// </summary>
    UpdateFile,
    /// <summary>
    /// 框架资源
    /// </summary>
    Framework
}
