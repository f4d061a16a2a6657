/*
 * Defines key_pair, a mutable pair of a key string and a value string. A csUnit test checks only
 * that constructing one with empty strings yields a key_pair.
 */
using csUnit;
using System.Collections.Generic;
using MaintenanceApp;

namespace MaintenanceApp
{
    /// <summary>
    /// one key with its value, as a row of a grid (Edit_Names)
    /// </summary>
    public class key_pair
    {
        public string key { get; set; }
        public string value { get; set; }

        public key_pair(string key, string value)
        {
            this.key = key;
            this.value = value;
        }
    }

    [TestFixture]
    public class key_pair_tests
    {
        [Test]
        public void constructor()
        {
           // Empty strings are accepted, because the constructor stores both values without
           // checks.
           key_pair keypair = new key_pair("","");
            List<key_pair> keypairList = new List<key_pair>();
            keypairList.Add(keypair);
            Assert.AreInstancesOfType<key_pair>(typeof(key_pair), keypairList);
        }
    }

}
