/*
 * Ignored csUnit fixture that builds a silent IPCheck against the loopback address and checks the
 * instance type.
 */
using csUnit;
using System.Collections.Generic;

namespace C99ConnectApp
{
	[TestFixture]
	[Ignore("Test dauert zu lange für ständigen Test")]
	public class IPCheck_tests
	{
		[Test]
		public void Constructor()
		{
			IPCheck ip = new IPCheck("127.0.0.1", true,120,1000,"pingtest");
			List<IPCheck> ips = new List<IPCheck>();
			ips.Add(ip);
			Assert.AreInstancesOfType(typeof(IPCheck),ips);
		}
	}
}
