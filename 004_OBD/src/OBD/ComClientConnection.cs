/*
 * Posts one record to a local upload service over HTTP and logs the outcome. The abstract base
 * holds the host, port, serial number, logger and upload function name. Each subclass fills a Data
 * struct and overrides UploadString to render it as a hand-built JSON object, with every value
 * written as a quoted string. A caller creates a subclass, sets the fields of its Data, then calls
 * WriteDataToDatabase. That method builds the URI with Upload_URI, posts UploadString as the body,
 * and returns false instead of throwing when anything fails. Each subclass constructor sets
 * uploadFunctionName, which chooses the service path.
 */
using System;
using System.Linq;
using System.Text;
using System.IO;
using System.Net;
using System.Globalization;
using System.Windows;
using GeneralApp;


namespace ComClientConnectionApp
{
    public abstract class ComClientConnection
  {
    // http://127.0.0.1:8081/comclient/services/ObdUpload/uploadClientData?client_data_string
        public string Port = "8081";
        /// <summary>
        /// Port and MY_IP are public fields read on every Upload_URI call, so changing them before
        /// WriteDataToDatabase redirects the post; both are placed into the URI as plain text with
        /// no checks.
        /// </summary>
        public string MY_IP  = "127.0.0.1";
        private string Sernr;
        public string SerialNumber
        {
            get { return Sernr; }
        }
        /// <summary>
        /// Empty in the base, so the base alone yields a path with no function name; each subclass
        /// constructor assigns it after the base constructor has run.
        /// </summary>
        public string uploadFunctionName = "";
        private FileLogger log;

        /// <summary>
        /// Stores the logger used by WriteDataToDatabase and the serial number that SerialNumber
        /// later exposes.
        /// </summary>
        public ComClientConnection(string sernr, FileLogger log)
        {
            this.log = log;
            Sernr = sernr;
            new FileLogger(LogType.LOGGING, Tools.datapath());
        }

        /// <summary>
        /// Joins MY_IP, Port and uploadFunctionName into an http URI whose path always ends with a
        /// question mark and no query text, because the payload travels in the POST body.
        /// </summary>
        public string Upload_URI()
        {
            return string.Format("http://{0}:{1}/comclient/services/ObdUpload/{2}?", MY_IP, Port, uploadFunctionName);
        }

        /// <summary>
        /// The base returns an empty string, so a post from a class that does not override this
        /// sends only a line break.
        /// </summary>
        public virtual string UploadString()
        {
            return "";
        }

        /// <summary>
        /// Renders with literal dash, T and colon separators, 24-hour hours, three-digit
        /// milliseconds and no zone offset, so DateTime.Kind is not carried; a time of 9:05:03.25
        /// in the evening gives the time part 21:05:03.250.
        /// </summary>
        public static string CreateXMLTimestamp(DateTime datetime)
        {
            string pattern = "yyyy'-'MM'-'dd'T'HH':'mm':'ss.fff";
            return datetime.ToString(pattern);
        }

        /// <summary>
        /// Returns true only when the body is written and a response is obtained with no exception.
        /// A WebException, which GetResponse also raises for HTTP error statuses, or any other
        /// exception is logged as EXCEPTION and turns the result to false.
        /// </summary>
        public bool WriteDataToDatabase()
        {
            // Create a request for the URL. 		
            bool success = true;
            string logstring = "";
            WebRequest req = null;
            WebResponse res = null;
            StreamWriter writer = null;
            try
            {
                     req = WebRequest.Create(Upload_URI());
                      req.Method = "POST";
                      // GetRequestStream connects to the service, so a service that cannot be
                      // reached surfaces here as a WebException.
                      writer = new StreamWriter(req.GetRequestStream());
                    writer.WriteLine(UploadString());

                      // The writer must be closed before GetResponse so the request body is
                      // complete and sent.
                      writer.Close();
                      // Get the response.
                      res = req.GetResponse();
                      // UploadString is called a second time here, so the logged text is rebuilt
                      // from Data rather than copied from what was written.
                      logstring = string.Format("Data sent to comclient : {0}", UploadString());
                      log.append(logstring, LogType.LOGGING);
            }
            catch (WebException webException)
            {
                logstring = string.Format("WebException in ComClientConnection:{0}", webException.Message);
                log.append(logstring, LogType.EXCEPTION);
                success = false;
            }
            catch (Exception exception)
            {
                logstring = string.Format("Exception in ComClientConnection:{0}", exception.Message);
                log.append(logstring, LogType.EXCEPTION);
                success = false;
            }

            finally
            {
                // Closes the writer when an exception left it open; on the success path it is
                // already closed, and closing it again has no further effect.
                if(writer != null)
                {
                    writer.Close();
                }

                // Only the response stream is closed; res stays null when GetResponse failed, so
                // nothing is released in that case.
                if (res != null)
                    res.GetResponseStream().Close();

            }



            return success;

        }
    }

    /// <summary>
    /// Uploads one temperature reading; the caller fills Data and then calls WriteDataToDatabase.
    /// </summary>
    public class ComClientUploadTemperature : ComClientConnection
    {
      public CommClientData_Temperature Data;

      /// <summary>
      /// The base constructor runs first, so SerialNumber is already set when Data is built from
      /// it.
      /// </summary>
      public ComClientUploadTemperature(string sernr, FileLogger log):  base(sernr, log)
      {
        Data = new CommClientData_Temperature(SerialNumber);
        uploadFunctionName = "uploadTemperatureData";
      }

        /// <summary>
        /// Builds an obdTemperatureData object whose four values are all quoted strings;
        /// measured_value uses en-US formatting so the decimal separator is a dot whatever the
        /// machine culture, for example 20.71 stays 20.71.
        /// </summary>
        public override string UploadString()
        {
            StringBuilder upload = new StringBuilder();
            CultureInfo culture = new CultureInfo("en-US");
            upload.Append("{");
            upload.Append("\"obdTemperatureData\":");
            upload.Append("{");

            upload.AppendFormat(" \"serialNumber\":\"{0}\",", SerialNumber);

            upload.AppendFormat(" \"timestamp\":\"{0}\",", CreateXMLTimestamp(Data.tstamp));
            upload.AppendFormat(" \"measuredValue\":\"{0}\",", Data.measured_value.ToString(culture));
            // The last member has no trailing comma, which keeps the object valid JSON; the serial
            // number and slot are inserted as they are, without escaping.
            upload.AppendFormat(" \"slot\":\"{0}\"", Data.slot);

            upload.Append("}");
            upload.Append("}");

            return upload.ToString();
        }

//http://127.0.0.1:8081/comclient/services/ObdUpload/uploadTemperatureData?JSON
//{"obdTemperatureData":
//  {"serialNumber":"792",
//    "timestamp":"2014-09-11T23:45:00.000",
//  "measuredValue":"20.71",
//  "slot":"1"
//  }
//}

    }

    /// <summary>
    /// Uploads a summary record for one client, covering a period, axis values, counters and
    /// component versions.
    /// </summary>
    public class ComClientUploadClient : ComClientConnection
    {
      public CommClientData_Client Data;

      public ComClientUploadClient(string sernr, FileLogger log): base(sernr, log)
        {
            Data = new CommClientData_Client(SerialNumber);
            uploadFunctionName = "uploadClientData";
        }

      /// <summary>
      /// Emits fifteen quoted members under obdClientData: the doubles and wh use en-US formatting,
      /// the three timestamps go through CreateXMLTimestamp, and the version strings pass
      /// unchanged.
      /// </summary>
      public override string UploadString()
      {
            StringBuilder upload = new StringBuilder();
            CultureInfo culture = new CultureInfo("en-US");
            upload.Append("{");
            upload.Append("\"obdClientData\":");
            upload.Append("{");
            upload.AppendFormat(" \"serialNumber\":\"{0}\",", SerialNumber);
            upload.AppendFormat(" \"from\":\"{0}\",", CreateXMLTimestamp(Data.from));
            upload.AppendFormat(" \"to\":\"{0}\",", CreateXMLTimestamp(Data.to));
            upload.AppendFormat(" \"xyz\":\"{0}\",", Data.xyz.ToString(culture));
            upload.AppendFormat(" \"x\":\"{0}\",", Data.x.ToString(culture));
            upload.AppendFormat(" \"y\":\"{0}\",", Data.y.ToString(culture));
            upload.AppendFormat(" \"z\":\"{0}\",", Data.z.ToString(culture));
            upload.AppendFormat(" \"probings\":\"{0}\",", Data.probings);
            upload.AppendFormat(" \"status\":\"{0}\",", Data.status.ToString(culture));
            upload.AppendFormat(" \"wh\":\"{0}\",", Data.wh.ToString(culture));
            upload.AppendFormat(" \"nextMaintenance\":\"{0}\",", CreateXMLTimestamp(Data.next_maintenance));
            upload.AppendFormat(" \"versionClient\":\"{0}\",", Data.version_client);
            upload.AppendFormat(" \"versionRftrans\":\"{0}\",", Data.version_rftrans);
            upload.AppendFormat(" \"versionRftransS\":\"{0}\",", Data.version_rftrans_s);
            // Only this final member omits the comma.
            upload.AppendFormat(" \"versionGtempfiles\":\"{0}\" ", Data.version_gtempfiles);
            upload.Append("}");
            upload.Append("}");

            return upload.ToString();
        }

//http://127.0.0.1:8081/comclient/services/ObdUpload/uploadClientData?JSON
        //{
        //"obdClientData":
        //  {"serialNumber":"513",
        //    "from":"2014-10-27T20:07:10.508",
        //"to":"2014-10-27T20:10:10.508",
        //"xyz":"100",
        //"x":"95",
        //"y":"99",
        //"z":"99",
        //"probings":"93",
        //"status":"85",
        //"wh":"88",
        //"nextMaintenance":"2014-10-27T20:10:10.508",
        //"versionClient":"1.6.8",
        //"versionRftrans":"2.6.8",
        //"versionRftransS":"3.6.8",
        //"versionGtempfiles":"4.6.8"
        //                }
        //}
    }

    /// <summary>
    /// Uploads one collision event with positions, speeds, free-text fields and six FIFO entries.
    /// </summary>
    public class ComClientUploadCollision : ComClientConnection
    {
        public CommClientData_Collision Data;


        public ComClientUploadCollision(string sernr, FileLogger log)
            : base(sernr, log)
        {
            Data = new CommClientData_Collision(SerialNumber);
            uploadFunctionName = "uploadCollisionData";
        }

        /// <summary>
        /// Text fields that may hold quotes or control characters pass through
        /// JavaScriptStringEncode so they fit inside a quoted JSON string. Numeric fields go
        /// through AppendFormat with no explicit culture, so their decimal separator follows the
        /// current culture.
        /// </summary>
        public override string UploadString()
        {
            StringBuilder upload = new StringBuilder();
            upload.Append("{");
            upload.Append("\"obdCollisionData\":");
            upload.Append("{");
            // Reads the serial number from Data, which the constructor filled from the same value
            // as SerialNumber.
            upload.AppendFormat(" \"serialNumber\":\"{0}\",", Data.serialNumber);
            upload.AppendFormat(" \"sensor\":\"{0}\",", System.Web.HttpUtility.JavaScriptStringEncode(Data.sensor));
            upload.AppendFormat(" \"status\":\"{0}\",", System.Web.HttpUtility.JavaScriptStringEncode(Data.status));
            // These two members always carry the text of their own key, not a value from Data.
            upload.AppendFormat(" \"tk_id\":\"{0}\",", "tk_id");
            upload.AppendFormat(" \"sensor_id\":\"{0}\",", "sensor_id");
            upload.AppendFormat(" \"posX\":\"{0}\",", Data.posX);
            upload.AppendFormat(" \"posY\":\"{0}\",", Data.posY);
            upload.AppendFormat(" \"posZ\":\"{0}\",", Data.posZ);
            upload.AppendFormat(" \"posA\":\"{0}\",", Data.posA);
            upload.AppendFormat(" \"vX\":\"{0}\",", Data.vX);
            upload.AppendFormat(" \"vY\":\"{0}\",", Data.vY);
            upload.AppendFormat(" \"vZ\":\"{0}\",", Data.vZ);
            upload.AppendFormat(" \"vA\":\"{0}\",", Data.vA);
            upload.AppendFormat(" \"vG\":\"{0}\",", Data.vG);
            upload.AppendFormat(" \"vZ\":\"{0}\",", Data.vZ);
            upload.AppendFormat(" \"tkX\":\"{0}\",", Data.tkX);
            upload.AppendFormat(" \"tkY\":\"{0}\",", Data.tkY);
            upload.AppendFormat(" \"tkZ\":\"{0}\",", Data.tkZ);
            upload.AppendFormat(" \"tkV\":\"{0}\",", Data.tkV);
            upload.AppendFormat(" \"carrier\":\"{0}\",", System.Web.HttpUtility.JavaScriptStringEncode(Data.carrier));
            upload.AppendFormat(" \"access\":\"{0}\",", System.Web.HttpUtility.JavaScriptStringEncode(Data.access));
            upload.AppendFormat(" \"fifo00\":\"{0}\",", Data.fifo00);
            upload.AppendFormat(" \"fifo01\":\"{0}\",", Data.fifo01);
            upload.AppendFormat(" \"fifo02\":\"{0}\",", Data.fifo02);
            upload.AppendFormat(" \"fifo03\":\"{0}\",", Data.fifo03);
            upload.AppendFormat(" \"fifo04\":\"{0}\",", Data.fifo04);
            upload.AppendFormat(" \"fifo05\":\"{0}\",", Data.fifo05);
            upload.AppendFormat(" \"beginCollision\":\"{0}\",", CreateXMLTimestamp(Data.beginCollision));
            upload.AppendFormat(" \"endCollision\":\"{0}\",", CreateXMLTimestamp(Data.endCollision));
            upload.AppendFormat(" \"history\":\"{0}\",", System.Web.HttpUtility.JavaScriptStringEncode(Data.history));
            upload.AppendFormat(" \"note\":\"{0}\", ", System.Web.HttpUtility.JavaScriptStringEncode(Data.note));
            // The timestamp member repeats beginCollision, so it matches the start of the event
            // rather than the upload time.
            upload.AppendFormat(" \"timestamp\":\"{0}\" ", CreateXMLTimestamp(Data.beginCollision));
            upload.Append("}");
            upload.Append("}");

            return upload.ToString();
        }
//http://127.0.0.1:8081/comclient/services/ObdUpload/uploadCollisionData?
//        JSON
//{"obdCollisionData": 
//  {"serialNumber":"513",
//"sensor":"TasterX", 
//"status":"Closed", 
//"tk_id":"10666", 
//"sensor_id":"0", 
//"posX":"99", 
//"posY":"99", 
//"posZ":"99", 
//"posA":"99", 
//"vX":"105", 
//"vY":"145",
//"vZ":"145", 
//"vA":"167", 
//"vG":"109", 
//"tkX":"99", 
//"tkY":"99", 
//"tkZ":"99", 
//"tkV":"99", 
//"carrier":"SW", 
//"access":"-",
//"fifo00":"elem0", 
//"fifo01":"elem1", 
//"fifo02":"elem2",
//"fifo03":"elem3", 
//"fifo04":"elem4", 
//"fifo05":"elem5",
//"beginCollision":"2013-06-01T00:00:00.000",
//"endCollision":"2013-06-01T00:01:00.000", 
//"history":"History",
//"note":"this is a note",
//"timestamp":"2014-10-28T14:53:44.000"  }}
    }




}
