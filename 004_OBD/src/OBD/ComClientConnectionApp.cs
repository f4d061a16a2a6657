/*
 * Plain data structs hold the values that the upload classes turn into JSON, one struct per upload
 * kind; each constructor stores the serial number and gives every other field a starting value.
 */
using System;
using System.Linq;
using System.Net.Sockets;

namespace ComClientConnectionApp
{
    /// <summary>
    /// A temperature reading made of a time, a value and a slot number.
    /// </summary>
    public struct CommClientData_Temperature
    {
        public string serial_number;
        public DateTime tstamp;
        public double measured_value;
        public int slot;

        /// <summary>
        /// A struct constructor with parameters must assign every field; the value -99.0 and a
        /// fixed early timestamp stay in the upload if the caller sets nothing.
        /// </summary>
        public CommClientData_Temperature(string sernr)
        {
            serial_number = sernr;
            measured_value = -99.0;
            slot = 0;
            tstamp = new DateTime(1950, 1, 1);
        }
    }

    public struct CommClientData_Collision
    {
public string serialNumber;
 public string sensor;
 public string status;
 public double posX;
 public double  posY;
 public double posZ;
 public double posA;
 public double vX;
 public double vY;
 public double vZ;
 public double vA;
 public double vG;
 public double tkX;
 public double tkY;
 public double tkZ;
 public double tkV;
 public string carrier;
 public string access;
 public string fifo00;
 public string fifo01;
 public string fifo02;
 public string fifo03;
 public string fifo04;
 public string fifo05;
 public DateTime beginCollision;
 public DateTime endCollision;
 public string history;
 public string note;

        /// <summary>
        /// Strings start empty, so the collision uploader passes non-null text to
        /// JavaScriptStringEncode; both collision times start at the moment of construction.
        /// </summary>
        public CommClientData_Collision(string sernr)
        {
 serialNumber = sernr;
 sensor = "";
 status = "";
 posX = 0;
 posY = 0;
 posZ = 0;
 posA = 0;
 vX = 0;
 vY = 0;
 vZ = 0;
 vA = 0;
 vG = 0;
 tkX = 0;
 tkY = 0;
 tkZ = 0;
 tkV = 0;
 carrier = "";
 access = "";
 fifo00 = "";
 fifo01 = "";
 fifo02 = "";
 fifo03 = "";
 fifo04 = "";
 fifo05 = "";
 beginCollision = DateTime.Now;
 endCollision = DateTime.Now;
 history = "";
 note = "";
        }
    }

    public struct CommClientData_Client
    {
        public string serial_number;
        public DateTime from;
        public DateTime to;
        public double xyz;
        public double x;
        public double y;
        public double z;
        public int probings;
        public double status;
        public int wh;
        public DateTime next_maintenance;
        public string version_client;
        public string version_rftrans;
        public string version_rftrans_s;
        public string version_gtempfiles;

        /// <summary>
        /// The period bounds and next maintenance start at the moment of construction, and each
        /// version string starts as a dash, which the client uploader sends unchanged if it is not
        /// replaced.
        /// </summary>
        public CommClientData_Client(string sernr)
        {
            serial_number = sernr;
            from = DateTime.Now;
            to = DateTime.Now;
            xyz  = 0;
            x  = 0;
            y  = 0;
            z  = 0;
            probings = 0;
            status = 0;
            wh  = 0;
            next_maintenance = DateTime.Now;
            version_client  = "-";
            version_rftrans  = "-";
            version_rftrans_s  = "-";
            version_gtempfiles  = "-";
        }
    }

   
} //namespace end
