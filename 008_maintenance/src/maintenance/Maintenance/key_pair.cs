using csUnit;
using System.Collections.Generic;
using MaintenanceApp;

namespace MaintenanceApp
{
    [TestFixture]
    public class key_pair_tests
    {
        [Test]
        public void constructor()
        {
           key_pair keypair = new key_pair("","");
            List<key_pair> keypairList = new List<key_pair>();
            keypairList.Add(keypair);
            Assert.AreInstancesOfType<key_pair>(typeof(key_pair), keypairList);
        }
    }

}
