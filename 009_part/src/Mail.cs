/*
 * Sends one email during construction, using settings from the "email" section of an INI file. The
 * constructor stores the subject and body, then parses the enabled flag. Only when that flag is
 * true does it build both addresses and call CreateMail, which sends through an SmtpClient on the
 * configured server.
 */
using System;
using System.Net.Mail;
using GeneralApp;
namespace WorkFlowApp
{
    public class Mail
    {
        string MailServer;
        MailAddress MailSendFrom;
        MailAddress MailSendTo;
        string Subject;
        string Body;

        public Mail(string subject, string body)
        {
            IniFile inifile = new IniFile(Tools.inipath());
            MailServer = inifile.IniReadValue("email", "smtpserver");
            SetSubject(subject);
            SetBody(body);
            bool enabled;
            try
            {
                // If the value does not parse as a boolean, the catch below treats mail as
                // disabled, so nothing is sent.
                enabled = Boolean.Parse(inifile.IniReadValue("email", "enabled"));
            }
            catch (Exception)
            {
                enabled = false;
            }
            if (enabled)
            {
                // MailAddress throws on an empty or malformed address, so a bad sendto or sendfrom
                // value makes the constructor throw.
                MailSendTo = new MailAddress(inifile.IniReadValue("email", "sendto"));
                MailSendFrom = new MailAddress(inifile.IniReadValue("email", "sendfrom"));
                CreateMail();
            }
        }

        void SetSubject(string subject)
        {
            Subject = subject;
        }
        void SetBody(string body)
        {
            Body = body;
        }
        void CreateMail()
        {
            MailMessage mailMessage = new MailMessage();
            mailMessage.From = MailSendFrom;
            mailMessage.To.Add(MailSendTo);
            mailMessage.Subject = Subject;
            mailMessage.Body = Body;
            SmtpClient smtpClient = new SmtpClient(MailServer);
            smtpClient.Send(mailMessage);
        }
    }
}
