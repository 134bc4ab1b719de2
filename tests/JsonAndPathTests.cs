/*
 * Checks the JSON helper's mapping to public fields and its empty-text case. It also checks how
 * PathUtils builds local and web asset paths per type, takes file names and creates missing
 * folders.
 */
using System.IO;
using UnityEngine;
using Xunit;

namespace Program.Tests
{
    /// <summary>
    /// The fields are public so the JSON helper can fill them. coins is a long because the test
    /// value of 5,000,000,000 is above int's maximum of 2,147,483,647.
    /// </summary>
    public class OrderDto
    {
        public int id;
        public long coins;
        public string name;
    }

    [Collection("game")]
    public class JsonAndPathTests
    {
        [Fact]
        public void JsonTurnsIntoObjectsAndAnEmptyTextIntoNone()
        {
            Assert.Equal(Application.productName, AppUtils.GetName());
            var order = AppUtils.String2Json<OrderDto>("{\"id\": 7, \"coins\": 5000000000, \"name\": \"fries\"}");
            Assert.Equal(7, order.id);
            Assert.Equal(5000000000L, order.coins);
            Assert.Equal("fries", order.name);
            // Empty text gives null instead of throwing.
            Assert.Null(AppUtils.String2Json<OrderDto>(""));
        }

        [Fact]
        public void AssetPathsAreBuiltPerTypeLocallyAndOnTheWeb()
        {
            // Prefabs and audio map to relative type folders, while text and untyped names map
            // under persistentDataPath.
            Assert.Equal("file://Prefabs/Truck", PathUtils.GetResourceLocalPath(eAssetType.Prefab, "Truck"));
            Assert.Equal("file://Sounds/click", PathUtils.GetResourceLocalPath(eAssetType.Audio, "click"));
            Assert.Equal("file://" + Application.persistentDataPath + "/orders.csv", PathUtils.GetResourceLocalPath(eAssetType.Text, "orders.csv"));
            Assert.Equal("file://" + Application.persistentDataPath + "/a.bin", PathUtils.GetResourceLocalPath("a.bin"));

            // Web paths are built on WEB_SERVER with a folder per type, such as Images for
            // textures and Csv for text.
            var web = PathUtils.GetResourceWebPath(eAssetType.Texture, "logo.png");
            Assert.StartsWith("http://" + PathUtils.WEB_SERVER + "/", web);
            Assert.EndsWith("/Images/logo.png", web);
            Assert.EndsWith("/Csv/orders.csv", PathUtils.GetResourceWebPath(eAssetType.Text, "orders.csv"));
            Assert.Equal("c.txt", PathUtils.GetFileName("a/b/c.txt"));
            Assert.Equal("c.txt", PathUtils.GetFileName("c.txt"));

            var file = Path.Combine(Application.persistentDataPath, "cache", "deep", "x.txt");
            // CheckPath creates the missing folders above the file, two levels deep here, without
            // creating the file.
            PathUtils.CheckPath(file);
            Assert.True(Directory.Exists(Path.GetDirectoryName(file)));
        }
    }
}
