/*
 * A single csUnit test constructs a Mail and asserts it is a Mail instance; that construction
 * sends real mail whenever the INI file enables it.
 */
using System.Collections.Generic;
using csUnit;

namespace WorkFlowApp
{
    [TestFixture]
    public class Mail_tests
    {
        [Test]
        public void constructor()
        {
            string subject = "subject";
            string body = "body";
            Mail mail = new Mail(subject, body);
            List<Mail> list = new List<Mail>();
            list.Add(mail);
            Assert.AreInstancesOfType(typeof(Mail), list);
        }
    }
}
