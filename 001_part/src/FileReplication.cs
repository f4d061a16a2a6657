/*
 * Mirrors files from a remote host over FTP into a local folder named from an identifier in that
 * host's config file, doing all its work in the constructor. The constructor checks the host with
 * IPCheck, parses the remote config via ftp_detect_KMGNR and ParseConfig, creates the local
 * folder, then calls start. start lists remote folders with NLST, maps remote URIs to local paths
 * and passes each to downloadFile, which compares sizes with SIZE and fetches with RETR after
 * WaitBeforeFTP pauses; the timing fields tie these calls together. IP and download errors collect
 * in Errorlist and reach the error log.
 */
using System;
using System.Collections.Generic;
using System.Net;
using System.Text;
using System.IO;
using System.Windows.Forms;
using GeneralApp;
using FileData;
using System.Text.RegularExpressions;
using System.Threading;


namespace C99ConnectApp
{
	public class FileReplication
	{
		#region [properties]
		/// <summary>
		/// Given by the caller, then replaced by the folder name built from the parsed config, so
		/// afterwards it names the folder actually used.
		/// </summary>
		public string LastCMMDir;
		private string ftpUri_base;
		private string LocalCMMPath;
		public StringBuilder Errorlist;
		private CMM_Nmb_type cmm_config;
		private FileLogger log;
		private string Cmmip;
		private bool ShowMessageBox;
		private ProgressForm progres;
		private string Formtitle;
		private bool IncludeTemperaturFiles;
		
		/// <summary>
		/// Minimum pause before each RETR: 1000 ms unless WaitToNextFTP lies strictly between 0 and
		/// 5000, so 5000 keeps 1000 while 2500 is used as given.
		/// </summary>
		private int MillisecondsToWait;
		/// <summary>
		/// Duration of the last successful download minus its preceding pause; it lengthens the
		/// next pause when it exceeds the minimum.
		/// </summary>
		private int LastTransferDuration;
		private int LastWaitDuration;
		private DateTime LastFTPDownload;
		
		#endregion
		public FileReplication(string LocalDataPath, string cmmip,string LastCMMDir,FileLogger log,int pingtimeout,int ftptimeout,bool showmessagebox,string formtitle,bool includeTemperaturFiles,int WaitToNextFTP)
		{
			this.log = log;
			ShowMessageBox=showmessagebox;
			Errorlist = new StringBuilder();
			Formtitle=formtitle;
			IncludeTemperaturFiles=includeTemperaturFiles;
			MillisecondsToWait=1000;
			if ((WaitToNextFTP>0)&(WaitToNextFTP<5000)) {MillisecondsToWait=WaitToNextFTP;}
			
			if (ShowMessageBox) {progres = new ProgressForm(Formtitle);progres.Show();}
			// Checks silently, so no message box appears; an unreachable host throws after the
			// progress window is closed.
			IPCheck ipCheck = new IPCheck(cmmip,true,pingtimeout,ftptimeout,"");
			if (!ipCheck.IsOK)
			{
				Errorlist.Append(ipCheck.Errors.ToString());	
				if (progres!=null) progres.Close();
				throw new Exception(string.Format("Filereplication aborted.IP-Adress Error: {0}",Errorlist.ToString())); 
			}
			if (ipCheck.IsOK)
			{
				this.Cmmip = cmmip;
				ftpUri_base=string.Format("ftp://{0}",Cmmip);
				// FTP is probed here because a silent IPCheck skips that probe; without a server
				// the constructor returns normally, reporting only through Errorlist and the log.
				if (ipCheck.checkforftp())
				{
					string msg = string.Format("FileReplication connection to '{0}'",cmmip);
					log.append(msg,LogType.ProgramLog);
					progresSetMessageText(msg);
					this.LastCMMDir=LastCMMDir;
					// The progress window is closed before rethrowing so a failed replication
					// leaves no window open.
					try { cmm_config = ftp_detect_KMGNR(); }
					catch { if (progres!=null) progres.Close(); throw; }
					// For type A and sernr 12 the folder becomes LocalDataPath\12_A; a config
					// lacking the CMM_Nr line gives invalid.
					this.LastCMMDir=cmm_config.getDirectoryName();
					LocalCMMPath=Path.Combine(LocalDataPath,this.LastCMMDir);
					// The folder name comes from remote file content, so a name with .. segments
					// could resolve outside LocalDataPath; such names abort the replication.
					if (!IsInsideFolder(LocalDataPath,LocalCMMPath))
					{
						if (progres!=null) progres.Close();
						throw new Exception(string.Format("Filereplication aborted. Invalid CMM directory name '{0}'",this.LastCMMDir));
					}
					if (!Directory.Exists(LocalCMMPath)){Directory.CreateDirectory(LocalCMMPath);}
					try { start(); }
					catch { if (progres!=null) progres.Close(); throw; }
					}
				else 
				{
					string msg=string.Format("NO FTP Server running on '{0}'",cmmip);
					Errorlist.AppendLine(msg);
					progresSetMessageText(msg);
				}
			}
			else
			{
				Errorlist.AppendLine(string.Format("Incorrect Ipadress: {0}",cmmip));
			}
			if (Errorlist.Length>0)
			{
				{
					log.append(Errorlist.ToString(),LogType.ErrorLog);
				}
			}
			if (ShowMessageBox | (progres!=null)) progres.Close();
		}
		~FileReplication()
		{
			if (progres!=null)progres.Close();
		}
		
		/// <summary>
		/// Collects every remote-to-local pair before downloading, so the progress bar maximum is
		/// known first; keying by remote URI queues each file once.
		/// </summary>
		private void start()
		{
			Dictionary<string,string> Filenames = new Dictionary<string, string>();
			List<string> folders = new List<string>();
			folders.Add(C99FileNames.logpath());
			folders.Add(C99FileNames.errorpath());
			if (IncludeTemperaturFiles){folders.Add(C99FileNames.temperaturepath());}
			List<string> excludes=new List<string>();
			excludes.Add(".");excludes.Add("..");
			// The two config files at the server root are queued directly; the folders below are
			// scanned for names.
			Filenames.Add(string.Format("{0}/{1}",ftpUri_base,C99FileNames.config_kmg()),Path.Combine(LocalCMMPath,C99FileNames.config_kmg()));
			Filenames.Add(string.Format("{0}/{1}",ftpUri_base,C99FileNames.param_kmg()),Path.Combine(LocalCMMPath,C99FileNames.param_kmg()));
			foreach (string folder in folders)
			{
				string ftpUri=string.Format("{0}/{1}",ftpUri_base,folder);
				FtpWebRequest ftpRequest = WebRequest.Create(ftpUri) as FtpWebRequest;
	            ftpRequest.Proxy = null;
	            ftpRequest.Method = "NLST";
	            ftpRequest.UsePassive = true;
	            ftpRequest.UseBinary = true;
	            ftpRequest.KeepAlive = true;
	            FtpWebResponse ftpResponse= ftpRequest.GetResponse() as FtpWebResponse;
		        Stream responseStream = ftpResponse.GetResponseStream();
		        StreamReader reader = new StreamReader(responseStream);
		        try
		        {
		        while(!reader.EndOfStream)
		        {
		        	string filename=reader.ReadLine();
		        	string message=string.Format("ftp scanning '{0}'",filename);
					log.append(message,LogType.ProgramLog);
					progresSetMessageText(message);
		        	if (!excludes.Contains(filename))
		        	{
		        		// Only names containing a dot are queued; others, and the . and ..
		        		// entries, are passed over.
		        		if (filename.Contains("."))//other text exclude here!
		        		{
		        			string RemoteFile=string.Format("{0}/{1}",ftpUri,filename);
		        			string LocalFile=Path.Combine(LocalCMMPath,folder);
					    	LocalFile = Path.Combine(LocalFile,filename);
					    	// Listed names come from the server, so each target is checked to stay
					    	// under the local folder; names that escape are logged and skipped
					    	// without aborting the run.
					    	if (!IsInsideFolder(LocalCMMPath,LocalFile))
					    	{
					    		log.append(string.Format("ftp skipping '{0}': outside of '{1}'",filename,LocalCMMPath),LogType.ErrorLog);
					    	}
					    	else if (!Filenames.ContainsKey(RemoteFile))
					    	{
								Filenames.Add(RemoteFile,LocalFile);
					    	}
		        		}
		        	}
		        }
		        }
		        finally
		        {
		        reader.Close();
		        responseStream.Close();
				ftpResponse.Close();
		        }
			}
			pgbarinit(Filenames.Keys.Count);
			int count = 0;
			foreach (string RemoteFile in Filenames.Keys)
			{	
				DateTime dt1 = DateTime.Now;
				if (downloadFile(RemoteFile,Filenames[RemoteFile]))
				{
					DateTime dt2 = DateTime.Now;
	        		TimeSpan diff = dt2 - dt1;
	        		// Elapsed time includes the pause from WaitBeforeFTP, so it is subtracted:
	        		// 4000 ms elapsed after a 1000 ms pause stores 3000.
	        		LastTransferDuration=(int)diff.TotalMilliseconds-LastWaitDuration;
	        		log.append(string.Format("Transfer duration : {0}ms -- {1}", LastTransferDuration,RemoteFile),LogType.ProgramLog);
				}
				// Advances after every attempt, successful or not, so the bar ends at the maximum
				// set from the queued count.
				pgbarSetval(++count);
			}
			
		}
		
		private void WaitBeforeFTP()
		{
    		// With a 1000 ms minimum and a last transfer of 3000 ms the pause is 3000 ms; the
    		// calling thread blocks meanwhile.
    		int toWait=Math.Max(MillisecondsToWait,LastTransferDuration);
    		LastWaitDuration=toWait;
    		log.append(string.Format("Start Waiting for {0} ms",toWait),LogType.ProgramLog);
			Thread.Sleep(toWait);
		}
		
		/// <summary>
		/// Like pgbarinit and progresSetMessageText, creates the window on first use when
		/// ShowMessageBox is set and does nothing otherwise.
		/// </summary>
		private void pgbarSetval(int val)
		{
			if (ShowMessageBox)
			{
				if (progres==null)
				{
		        	progres = new ProgressForm(Formtitle);
		        	progres.Show();
				}
				progres.SetPGbarValue(val);
			}
		}
		private void pgbarinit(int max)
		{
			if (ShowMessageBox)
			{
				if (progres==null)
				{
		        	progres = new ProgressForm(Formtitle);
		        	progres.Show();
				}
				progres.initialize_pgbar(max);
			}
		}
		
		/// <summary>
		/// Returns true only when a file was fetched and written; a size-based skip also returns
		/// false, and failures go to Errorlist instead of being thrown, so start continues with the
		/// next file.
		/// </summary>
		private bool downloadFile(string ftpfilename,string savefilename)
		{
			byte[] bContent = new byte[0];
			// Compared in lower case with the local file name; these files are fetched on every
			// run whatever their size.
			List<string> NoCacheFiles = new List<string>();
			NoCacheFiles.Add("LT_DATA0.DAT".ToLower());
			NoCacheFiles.Add("LT_DATA1.DAT".ToLower());
			NoCacheFiles.Add("LT_DATA2.DAT".ToLower());
			NoCacheFiles.Add("CONFIG.KMG".ToLower());
			
			// -1 stands for a missing local file, so any remote size, even 0, counts as larger.
			long LocalFilelenght=-1;
			if (File.Exists(savefilename))
				LocalFilelenght = new FileInfo(savefilename).Length;
			
			long RemoteFileLenght=1;
			bool success = false;
			FtpWebResponse ftpResponse = null;
			FileStream fs = null;
			try
			{
				FtpWebRequest ftpRequest = WebRequest.Create(ftpfilename) as FtpWebRequest;
				ftpRequest.Proxy = null;
		        ftpRequest.Method = "SIZE";
		        ftpRequest.UsePassive = true;
	            ftpRequest.UseBinary = true;
	            ftpRequest.KeepAlive = true;
		        ftpResponse= ftpRequest.GetResponse() as FtpWebResponse;
		        
		        RemoteFileLenght= ftpResponse.ContentLength;
		        ftpResponse.Close();
		        // Local 500 against remote 600 bytes downloads; equal or smaller remote sizes skip
		        // unless the name is listed.
		        if ((RemoteFileLenght>LocalFilelenght)|(NoCacheFiles.Contains(Path.GetFileName(savefilename).ToLower())))
		        {
		        	WaitBeforeFTP();
		        	ftpRequest = WebRequest.Create(ftpfilename) as FtpWebRequest;
					ftpRequest.Proxy = null;
			        ftpRequest.Method = "RETR";
		            ftpRequest.UsePassive = true;
		            ftpRequest.UseBinary = true;
		            ftpRequest.KeepAlive = true;
			        ftpResponse= ftpRequest.GetResponse() as FtpWebResponse;
			        Stream responseStream = ftpResponse.GetResponseStream();
			        // The whole file is buffered before the local file is opened, so a transfer
			        // failing midway leaves the earlier local copy intact.
			        MemoryStream memStream = new MemoryStream();
			        byte[] buffer = new byte[1024];
			        while(true)
			        {
			            int bytesRead = responseStream.Read(buffer, 0, buffer.Length);
			
			            if (bytesRead == 0)
			            {
			                break;
			            }
			
			            memStream.Write(buffer, 0, bytesRead);
			        }
			        bContent = memStream.ToArray();
			        ftpResponse.Close();
			        CreatePath(savefilename);
			        fs = new FileStream(savefilename,FileMode.Create,FileAccess.Write);
			        fs.Write(bContent, 0, bContent.Length);
			        fs.Close();
			        memStream.Close();
			        ftpResponse.Close();
			        LastFTPDownload=DateTime.Now;
			        string msg=string.Format("ftp transfered '{0}'  {1}",savefilename,FormatBytes(bContent.Length));
					log.append(msg,LogType.ProgramLog);
					progresSetMessageText(msg);
			        success=true;
		        }
	        }
	        catch (Exception ex)
	        {
	        	Errorlist.AppendLine(string.Format("ftp error on '{0}': {1}",ftpfilename,ex.Message));
	        }
	        finally
	        {
	        	if (fs!=null) fs.Close();
	        	if (ftpResponse!=null) ftpResponse.Close();
	        }
	        return success;
			
		}
		/// <summary>
		/// KB below one megabyte, MB otherwise: 524288 bytes gives 512.0 KB and 3145728 gives 3.0
		/// MB.
		/// </summary>
		private static string FormatBytes(long bytes)
 		{
	        double res= ConvertBytesToMegabytes(bytes);
	        if (res<1)
	        {
	        	return ConvertBytesToKilobytes(bytes).ToString("0.0 KB");
	        }
	        else
	        {
	        	return res.ToString("0.0 MB");	
	        }
 		}
	    static double ConvertBytesToMegabytes(long bytes)
	    {
	        return (bytes / 1024f) / 1024f;
	    }
	    static double ConvertBytesToKilobytes(long bytes)
	    {
	        return (bytes / 1024f);
	    }
		private void progresSetMessageText(string msg)
		{
			if (ShowMessageBox)
			{
				if (progres==null)
				{
		        	progres = new ProgressForm(Formtitle);
		        	progres.Show();
				}
				progres.SetMessageText(msg);
			}
		}
		/// <summary>
		/// Both paths become absolute and the base gets one trailing separator, so C:\data2 is not
		/// inside C:\data; comparison ignores case and the base itself does not count as inside.
		/// Base C:\data with C:\data\..\x resolves to C:\x and fails.
		/// </summary>
		private static bool IsInsideFolder(string basePath, string path)
		{
			string baseFull = Path.GetFullPath(string.IsNullOrEmpty(basePath) ? "." : basePath)
				.TrimEnd(Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar) + Path.DirectorySeparatorChar;
			string full = Path.GetFullPath(string.IsNullOrEmpty(path) ? "." : path);
			return full.StartsWith(baseFull, StringComparison.OrdinalIgnoreCase);
		}
		/// <summary>
		/// Queued files sit in subfolders that may not exist locally yet.
		/// </summary>
		private void CreatePath(string savefilename)
		{
			string path=Path.GetDirectoryName(savefilename);
			if (!Directory.Exists(path))
			{
				Directory.CreateDirectory(path);
			}
		}
		/// <summary>
		/// Reads the config of a mirrored folder from disk; a missing file yields an empty
		/// identifier, which IsValid rejects.
		/// </summary>
		private CMM_Nmb_type offline_detect_KMGNR(string LocalDataPath,string LastCMMDir)
		{

			string path= string.Format("{0}/{1}/{2}",LocalDataPath,LastCMMDir,C99FileNames.config_kmg());
			if (File.Exists(path))
			{
				FileStream fs = new FileStream(path,FileMode.Open);
				return ParseConfig(fs);
			}
			else
			{
				CMM_Nmb_type ret = new CMM_Nmb_type();
				ret.sernr="";ret.type="";
				return ret;
			}
			
		}

		/// <summary>
		/// Fetch or parse failures are rethrown with the host in the message.
		/// </summary>
		private CMM_Nmb_type ftp_detect_KMGNR()
		{
			string filetoread=string.Format("{0}/{1}",ftpUri_base,C99FileNames.config_kmg());
			CMM_Nmb_type ret = new CMM_Nmb_type();
			Stream stream = null;
			try
			{
				stream = ftpgetFile( filetoread);
				ret = ParseConfig(stream);
				stream.Close();
			}
			catch (Exception ex)
			{
				throw(new Exception(string.Format("FTP Error Check IP-Adresse '{0}' errormsg:{1}",Cmmip,ex.Message)));
			}
			finally
			{
				if (stream!=null) stream.Close();
			}
			return ret;
			
		}
		/// <summary>
		/// Uses only the first line containing CMM_Nr in any case: after
		/// ltdata.RemoveDoubleSpaceCharacters and trimming, it takes the text after the first = up
		/// to the next = or ;, trims it and splits on spaces into type and sernr. CMM_Nr = ABC 123;
		/// gives type ABC, sernr 123. A matching line lacking = or a second word throws; no match
		/// leaves both parts empty.
		/// </summary>
		public static CMM_Nmb_type ParseConfig(Stream stream)
		{
			CMM_Nmb_type ret = new CMM_Nmb_type();
			StreamReader sr = new StreamReader(stream);
			string line;
			while ((line = sr.ReadLine()) != null)
			{
				if (Regex.IsMatch(line,"CMM_Nr",RegexOptions.IgnoreCase))
				{
					try
					{
						char[] equalsSep={'='};
						char[] semicolonSep={';'};
						char[] spaceSep={' '};
						string res=ltdata.RemoveDoubleSpaceCharacters(line);
						res=res.Trim();
						res=res.Split(equalsSep)[1];
						res=res.Split(semicolonSep)[0];
						res=res.Trim();
						ret.type=res.Split(spaceSep)[0];
						ret.sernr=res.Split(spaceSep)[1];
					}
					catch (Exception ex) {throw new Exception(string.Format("Error in ParseConfig '{0}",ex.Message));}
					break;
				}
			}
			sr.Close();
			return ret;
		}
		/// <summary>
		/// Returns the open response stream unread; the caller must close it.
		/// </summary>
		private Stream ftpgetFile(string filetoread)
		{
			try
			{
				WebRequest request = WebRequest.Create(filetoread);
				request.Proxy = null;
				WebResponse response = request.GetResponse();
		        Stream stream = response.GetResponseStream();
		        log.append(string.Format("ftp transfering '{0}'",filetoread),LogType.ProgramLog);
		        return stream;
			}
			catch (Exception ex)
			{
				throw(new Exception(string.Format("Error getting File by FTP '{0}':File  error:'{1}'",filetoread,ex.Message)));
			}
		}
		/// <summary>
		/// Starts C99ConnectionKmgio.Action_SetTime on a new thread and returns at once; the catch
		/// covers only setup and thread start, and messages raised by the connection are logged by
		/// HandleCustomEvent.
		/// </summary>
		public void SetClock(FileLogger log)
		{
			try
			{
				C99ConnectionKmgio kmgioConnection = new C99ConnectionKmgio(Cmmip);
				kmgioConnection.RaiseCustomEvent += new EventHandler<CustomEventArgs>(HandleCustomEvent);
				Thread t = new Thread(new ThreadStart(kmgioConnection.Action_SetTime));
				t.Start();
			}
			catch (Exception ex)
			{
	        	StringBuilder sb = new StringBuilder();
	        	sb.AppendLine("------------------------");
	        	sb.AppendLine("Error FileReplicateion.SetClock");
	        	sb.AppendLine(ex.Message);
	        	sb.AppendLine(string.Format("StackTrace:{0}",ex.StackTrace));
	        	sb.AppendLine("------------------------");
	        	this.log.append(sb.ToString(),LogType.ErrorLog);
			}
		}
		void HandleCustomEvent(object sender, CustomEventArgs e)
		{
			log.append(string.Format("Licence Info from kmgio:{0}",e.Message),LogType.ProgramLog);
		}
	}
}
