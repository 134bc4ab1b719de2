/*
 * Checks PoolManager by pool name. The first AddPool for a name wins, and Spawn returns at most
 * the pool's max of active clones, or null past it or for an unknown name. Despawn deactivates an
 * object, stops it counting as spawned, and lets the next Spawn hand it back.
 */
using PririTo;
using UnityEngine;
using Xunit;

namespace Program.Tests
{
    [Collection("game")]
    public class PoolTests
    {
        [Fact]
        public void NamedObjectsAreSpawnedUpToTheMaxAndDespawnedForReuse()
        {
            var pools = PoolManager.inst;
            var crate = new GameObject("Crate");
            pools.AddPool("Crate", crate, 2);
            // A second pool under "Crate" changes nothing: spawns stay "Crate(Clone)" and stop at
            // 2.
            pools.AddPool("Crate", new GameObject("Other"), 5);

            var a = pools.Spawn("Crate");
            var b = pools.Spawn("Crate");
            Assert.NotSame(a, b);
            Assert.Equal("Crate(Clone)", a.name);
            Assert.True(pools.HasSpawned(a));
            Assert.True(pools.GetPool("Crate").HasSpawned(a));
            Assert.Null(pools.Spawn("Crate"));
            Assert.Null(pools.Spawn("Barrel"));

            pools.Despawn(a);
            Assert.False(a.gameObject.activeSelf);
            Assert.False(pools.HasSpawned(a));
            Assert.False(pools.GetPool("Crate").HasSpawned(a));
            Assert.Same(a, pools.Spawn("Crate"));
            Assert.True(a.gameObject.activeSelf);
        }
    }
}
