/*
 * Resolves a host text to one address, pings it MAXPINGS times and records the outcome in IsOK and
 * Errors. It builds a report that goes to a standard log and, when not silent, to a message box.
 * checkforftp, run here only when not silent and callable afterwards, probes an FTP listing on the
 * resolved address.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Net;
using System.Net.NetworkInformation;
using System.Windows.Forms;
using System.IO;
using System.Net.Sockets;
using FileData;
using GeneralApp;

namespace C99ConnectApp
{
	/// <summary>
	/// Summary description for IPCheck.
	/// </summary>
	/// 
	public class IPCheck
	{
		/// <summary>
		/// Each try overwrites IsOK, so the final value is the last ping's result: success,
		/// success, timeout ends false.
		/// </summary>
		const int MAXPINGS = 3;
		public bool IsOK;
		public StringBuilder Errors;
		private Dictionary<IPAddress,string> adressen;
		private int pingtimeout;
		private int ftptimeout;
		private string BoxCaption;		
		
		public IPCheck(string iptxt,bool silent,int Pingtimeout,int FTPtimeout,string boxcaption)
	    {
			pingtimeout = Pingtimeout;
			ftptimeout = FTPtimeout;
			BoxCaption=boxcaption;
			IsOK=false;
			Errors =new StringBuilder();
		    Ping pingSender   = new Ping();
		    PingOptions options = new PingOptions();
		    // Use the default Ttl value which is 128,
		    // but change the fragmentation behavior.
		    options.DontFragment = true;
		    // Create a buffer of 32 bytes of data to be transmitted.
		    string data = "aaaaaaaaaaaaaaaaaaaaaaaaaaaaaaaa";
		    byte[] buffer= System.Text.Encoding.ASCII.GetBytes(data);
		    adressen = new Dictionary<IPAddress,string>();
		    AddIpadress(iptxt);
		    StringBuilder sb = new StringBuilder();
		    
		    // If the text could not be resolved the dictionary is empty, no ping is sent and IsOK
		    // stays false.
		    foreach(IPAddress ip in adressen.Keys)
		    {
			    for (int j =0;j < MAXPINGS;j++)
			    {
				    PingReply reply = pingSender.Send(ip, pingtimeout, buffer, options);
				    if (reply.Status == IPStatus.Success)
				    {
				    	sb.Append(string.Format("Address: '{0}'",reply.Address.ToString()));
						if (!string.IsNullOrEmpty(adressen[ip]))
				    	{
							sb.Append(string.Format(" as '{0}'",adressen[ip]));
						}
						sb.AppendLine();
				    	sb.AppendLine(string.Format("RoundTrip time: {0}",reply.RoundtripTime));
				    	if (reply.Options!=null) sb.AppendLine(string.Format("Time to live: {0}",reply.Options.Ttl));
				    	sb.AppendLine(string.Format("Buffer size: {0}",reply.Buffer.Length));
				    	IsOK=true;
					}
					else
					{
						string msg=string.Format("problem: no success on {0}",ip.ToString());
						sb.AppendLine(msg);
						Errors.AppendLine(msg);
						IsOK=false;
					}
					// Separators follow the first two tries only, with j at 0 and 1.
					if (j <= 1) sb.AppendLine(strich());
			    }
		    }
		    pingSender.Dispose();
		    if (!silent) 
		    {
			    if (IsOK)
			    {
			    	sb.AppendLine(strich());
			    	if (checkforftp()) {sb.AppendLine("FTP is running.");}
			    	else
			    	{
			    		sb.AppendLine("FTP NOT running!");
			    		sb.AppendLine("Check Firewall!");
			    		sb.AppendLine(Errors.ToString());
					}
					MessageBox.Show(sb.ToString(),BoxCaption);
				}
			    else
			    {
			        MessageBox.Show(Errors.ToString(),BoxCaption);
				}
			}
			writeLog(sb);
		}
		
		/// <summary>
		/// Uses its own logger rooted at Tools.datapath(), separate from any logger of the caller.
		/// </summary>
		private void writeLog(StringBuilder msg)
		{
			FileLogger log = new FileLogger(LogType.StandardLog,Tools.datapath());
			log.append("pingresult:",LogType.StandardLog);
			log.append(msg.ToString(),LogType.StandardLog);
		}
		private string strich()
		{
			return new string('_',30);
		}
		/// <summary>
		/// A literal IP is stored with an empty label; otherwise the name is resolved by DNS, only
		/// its first address is kept, and the name is stored as label for the report.
		/// </summary>
		void AddIpadress(string iptxt)
		{
			try
		    {
				adressen.Add(IPAddress.Parse(iptxt),"");
			}
			catch(System.Exception )
			{
				try
				{	
					IPHostEntry entry = Dns.GetHostEntry(iptxt);
					adressen.Add(entry.AddressList[0],iptxt);
				}
				catch (Exception ex)
				{
					Errors.AppendLine(ex.Message);
					Errors.AppendLine(string.Format("IP problem: no success on '{0}'",iptxt));
			    	IsOK=false;
				}
			}
		}
		/// <summary>
		/// Lists the server root with NLST under ftptimeout milliseconds. The dictionary holds at
		/// most one address, so the result is that address's outcome, and false when none was
		/// resolved.
		/// </summary>
		public bool checkforftp()
		{
			bool OKftp = false;
			foreach(IPAddress address in adressen.Keys)
			{
				string uri = string.Format("ftp://{0}/",address.ToString());
				try
				{	
					FtpWebRequest ftpRequest = WebRequest.Create(uri) as FtpWebRequest;
		            ftpRequest.Proxy = null;
		            ftpRequest.Timeout=ftptimeout;
		            ftpRequest.Method = "NLST";
		            FtpWebResponse ftpResponse= ftpRequest.GetResponse() as FtpWebResponse;
		            ftpResponse.Close();
		            OKftp = true;
		            
				}
				catch (Exception ex)
				{
					Errors.AppendLine(ex.Message);
					Errors.AppendLine(string.Format("FTP problem: no success on '{0}'",address.ToString()));
			    	OKftp=false;
				}
			}
		    return OKftp;
		}
	}
}
