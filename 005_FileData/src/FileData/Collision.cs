/*
 * Turns one collision record into typed fields, classifies it and emits PostgreSQL statements for
 * it. The record is newline-separated text whose first line starts with a timestamp. The
 * constructor scans the lines for marker strings (d051, d053 to d057 and "Kollision schaltend"),
 * reads coordinates through CollCoordinate and last calls get_kollgrund, which needs status and
 * Koll_ausloeser to be filled. IsCritical, Geschw_in_Gruppe and the max helpers compare the parsed
 * values with limits from GeneralApp.Constants. pgSQLInsert and pgSQLExists build SQL text from
 * the same fields, keyed by serial number and start time.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using System.Text.RegularExpressions;
using System.Globalization;

namespace FileData
{
  public class Collision : LogFileData
  {
    String rawtxt = "";
    /// <summary>
    /// Display texts for Ausgabe, read at index CollReason minus one, so an enum value outside 1 to
    /// 7 throws there.
    /// </summary>
    String[] Kollgrund_text = { "Command execution", "sonst", "rempel", "Antastgeschw.", "bedienpult", "refpunkt_fehlt", "Probe changer" };

    /// <summary>
    /// Deflection components from the first d056 line; they are set together, so either all are
    /// null or all hold values.
    /// </summary>
    Nullable<double> tkx;
    Nullable<double> tky;
    Nullable<double> tkz;
    Nullable<double> tkv;   // Betrag
    public DateTime start;
    public DateTime end;
    /// <summary>
    /// Velocity components from the first d055 line; they stay null when that line is missing or
    /// its largest value exceeds collvmax.
    /// </summary>
    Nullable<double> vx;
    Nullable<double> vy;
    Nullable<double> vz;
    Nullable<double> vges;
    /// <summary>
    /// Last word of the d057 line with points turned into commas; get_kollgrund reads its twelfth
    /// character.
    /// </summary>
    public String status;
    /// <summary>
    /// Text after the last dash of the d053 line; get_kollgrund matches it against trigger phrases.
    /// </summary>
    public String Koll_ausloeser;
    public String PHID;
    public String SensorID;
    public Nullable<double> posx;
    public Nullable<double> posy;
    public Nullable<double> posz;
    public Nullable<double> posa;

    /// <summary>
    /// The d053 line from the marker onward with space runs collapsed; it is exposed through access
    /// and written as the zugriff column.
    /// </summary>
    String ZugriffTxt;
    /// <summary>
    /// Upper bound that a d055 line's max() may reach before its velocities are dropped.
    /// </summary>
    int CollVMax;

    public CollReasonType CollReason;
    public CollTypeType CollType;

    public String access { get { return this.ZugriffTxt; } }
    int collvmax { get { return this.CollVMax; } set { CollVMax = value; } }

    public string get_phid() { return this.PHID; }

    public string getrawtxt() { return this.rawtxt; }

    public Nullable<double> get_vx() { return this.vx;}

    public Nullable<double> get_vy() { return this.vy; }

    public Nullable<double> get_vz() { return this.vz; }

    /// <summary>
    /// Returns the largest absolute component, not the vector length stored in vges.
    /// </summary>
    public Nullable<double> get_vxyz() { return this.geschw_Ausl_V_Max(); }

    public Nullable<double> get_tkx() { return this.tkx; }

    public Nullable<double> get_tky() { return this.tky; }

    public Nullable<double> get_tkz() { return this.tkz; }

    public Nullable<double> get_posx() { return this.posx; }

    public Nullable<double> get_posy() { return this.posy; }

    public Nullable<double> get_posz() { return this.posz; }

    public string get_sernr() { return this.sernr; }
    
    public DateTime get_date() { return this.start.Date; }

    public TimeSpan get_time() { return this.start.TimeOfDay; }


       
    /// <summary>
    /// All parsing happens here, so every field and CollReason are final once the constructor
    /// returns.
    /// </summary>
    public Collision(String rawtxt, int newcollvmax, String sernr)
    {
      this.collvmax = newcollvmax;
      this.sernr = sernr;
      this.rawtxt = rawtxt;

      char[] split = {'\n'};

      #region Start
      // <Start>
      String lefttime = this.rawtxt.Split(split)[0];
      // Keeps the first 24 characters, exactly the length of "dd.MM.yy,HH:mm:ss,ffffff" (8 + 1 + 8
      // + 1 + 6); a shorter first line throws ArgumentOutOfRangeException.
      lefttime = lefttime.Remove(24);

      // ParseExact throws FormatException when the text does not follow the pattern.
      this.start = DateTime.ParseExact(lefttime, "dd.MM.yy,HH:mm:ss,ffffff" , null);
      #endregion
      
      #region TKCoordinates
      // Schreibe TK Raus

      CollType = CollTypeType.PROBEHEAD;
      String RegExTrigger;
      // Each search tests its marker with a case-insensitive Regex.IsMatch; the markers contain no
      // regex metacharacters, so they match as plain text.
      String RegExTrigger_TK = "d056";
      String RegExTrigger_RDS = "Kollision schaltend";

      // This loop encloses every later search. Each line before the first d056 line reruns all of
      // them over the whole text, and the break at the d056 line ends the whole scan.
      foreach (String tkLine in this.rawtxt.Split(split))
      {
        if (System.Text.RegularExpressions.Regex.IsMatch(tkLine, RegExTrigger_TK, System.Text.RegularExpressions.RegexOptions.IgnoreCase)) // Regulärer Ausdruck 1.Parameter, der zu suchende string, 2.Ignore Case
        {
          // gefunden

          CollCoordinate deflection = this.Read_Errorline_Coordinates(tkLine, NumbOfCoordinatesType.THREE);
          tkx = deflection.x;
          tky = deflection.y;
          tkz = deflection.z;
          // Euclidean length of the deflection: for example 0.3, 0.4 and 0 give 0.5.
          tkv = Math.Sqrt(deflection.x * deflection.x + deflection.y * deflection.y + deflection.z * deflection.z); // Wurzel (x²+y²+z²)
          break;
        }


      RegExTrigger = "d055";
      foreach (String line in this.rawtxt.Split(split))
      {
        if (System.Text.RegularExpressions.Regex.IsMatch(line, RegExTrigger, System.Text.RegularExpressions.RegexOptions.IgnoreCase)) // Regulärer Ausdruck 1.Parameter, der zu suchende string, 2.Ignore Case
        {
          // gefunden
          CollCoordinate velocity = this.Read_Errorline_Coordinates(line, NumbOfCoordinatesType.FOUR);

          // With collvmax 100 and x = -120, max() returns 120, so vx, vy, vz and vges stay null
          // and the zero check in get_kollgrund cannot match.
          if (this.collvmax >= velocity.max())
          {
            vx = velocity.x;
            vy = velocity.y;
            vz = velocity.z;
            vges = Math.Sqrt(velocity.x * velocity.x + velocity.y * velocity.y + velocity.z * velocity.z); // ergänzt 27.1.10
          }

          // Only the first d055 line is used, whether it was accepted or not.
          break;
        }
      }
      #endregion

      #region Status
      // <Status>

      RegExTrigger = "d057";
      foreach (String line in this.rawtxt.Split(split))
      {
        if (Regex.IsMatch(line, RegExTrigger, RegexOptions.IgnoreCase))
        {
          String line_modified = line.Trim();
          line_modified = ltdata.RemoveDoubleSpaceCharacters(line_modified); // Entferne doppelte Leerzeichen

          char[] space = { ' ' };
          // The last space-separated word, so "d057 state 1.2.3" yields "1.2.3", which then
          // becomes "1,2,3".
          String result = line_modified.Split(space)[line_modified.Split(space).Length - 1];
          result = result.Replace('.', ',');

          this.status = result;
          break;

        }
      }

      #endregion Status

      #region Koll_Grund
      // <Koll_Grund>

      String RegExColl_Reason = "d053";
      foreach (String line in this.rawtxt.Split(split))
      {
        if (Regex.IsMatch(line, RegExColl_Reason, RegexOptions.IgnoreCase))
        {
          ZugriffTxt = ltdata.RemoveDoubleSpaceCharacters(line.Substring(line.IndexOf(RegExColl_Reason)));
          ZugriffTxt = ZugriffTxt.Trim();


          String line_modified = line.Trim();
          line_modified = ltdata.RemoveDoubleSpaceCharacters(line_modified); // Entferne doppelte Leerzeichen

          char[] dash = { '-' };
          // With "d053 a - b - joystick execution" this keeps " joystick execution", including the
          // space that followed the last dash.
          String result = line_modified.Split(dash)[line_modified.Split(dash).Length - 1];
          result = result.Replace('.', ',');
          this.Koll_ausloeser = result;
          break;
        }
      }

      #endregion Koll_Grund


      #region Sensornummer ProbenHolderId
      // <PHID> <SensorId>

      RegExTrigger = "d051";
      foreach (String line in this.rawtxt.Split(split))
      {
        if (Regex.IsMatch(line, RegExTrigger, RegexOptions.IgnoreCase))
        {
          String line_modified = line.Trim();
          line_modified = ltdata.RemoveDoubleSpaceCharacters(line_modified); // Entferne doppelte Leerzeichen

          Int32 pos_1;
          Int32 pos_2;
          pos_1 = line_modified.IndexOf("ID:");    // ID: Text nicht auswerten
          pos_2 = line_modified.IndexOf("SensorId:");

          // The length excludes the space before "SensorId:": "ID:AB12 SensorId:S9" has pos_1 0
          // and pos_2 8, giving Substring(3, 4) = "AB12".
          this.PHID = line_modified.Substring(pos_1 + 3, pos_2 - pos_1 - 4);
          // Everything after the nine characters of "SensorId:", so "S9" in that example.
          this.SensorID = line_modified.Substring(pos_2 + 9); // SensorId: Text nicht auswerten

          break; // wurde gefunden, Schleife abbrechen.

        }
      }
      #endregion Sensornummer ProbenHolderId

      #region Posx Posy Posz
      // <Posx> <..>

      RegExTrigger = "d054";
      // FOUR is used here, so the fourth value is kept as posa.
      foreach (String line in this.rawtxt.Split(split))
      {
        if (System.Text.RegularExpressions.Regex.IsMatch(line, RegExTrigger, System.Text.RegularExpressions.RegexOptions.IgnoreCase)) // Regulärer Ausdruck 1.Parameter, der zu suchende string, 2.Ignore Case
        {
          // gefunden
          CollCoordinate position = this.Read_Errorline_Coordinates(line, NumbOfCoordinatesType.FOUR);
          posx = position.x;
          posy = position.y;
          posz = position.z;
          posa = position.alpha;

          break;
        }
      }
      #endregion Posx Posy Posz

      #region IstRDS
      // <RDS>

      foreach (String line in this.rawtxt.Split(split))
      {
        // Runs after the d051 search in the same pass, so an RDS record's PHID always ends as
        // "RDS/DSE".
        if (Regex.IsMatch(line, RegExTrigger_RDS, RegexOptions.IgnoreCase))
        {
          this.CollType = CollTypeType.RDS;
          this.PHID = "RDS/DSE";
          break;
        }
      }
      #endregion IstRDS
      }

      // Must follow the searches because it reads CollType, status, Koll_ausloeser and the
      // velocities. Its return value is dropped, since it sets CollReason itself.
      get_kollgrund();
    }

    private CollCoordinate Read_Errorline_Coordinates(String line, NumbOfCoordinatesType NumbOfCoordinates)
    {
      return new CollCoordinate(line, NumbOfCoordinates);
    }
    
    /// <summary>
    /// Shows the summary in a modal message box, so the call blocks until the box is closed.
    /// </summary>
    public void Ausgabe()
    {
      StringBuilder sb = new StringBuilder();
      
      sb.Append("Collision");
      sb.AppendLine();

      sb.Append("Zeit: " + this.start.ToString());
      sb.AppendLine();
      sb.Append("TKPos : " + this.tkx + "  " + this.tky + "  " + this.tkz);
      sb.AppendLine();
      sb.Append("Geschw : " + this.vx + "  " + this.vy + "  " + this.vz);
      sb.AppendLine();
      sb.Append("Status : " + this.status);
      sb.AppendLine();
      sb.Append("Koll ausloeser : " + this.Koll_ausloeser);
      sb.AppendLine();
      sb.Append("Koll Reason : " + this.CollReason + "   =  " + Kollgrund_text[(int)CollReason-1]);
      MessageBox.Show(sb.ToString(),"Collision");

    }

    /// <summary>
    /// Groups by the largest absolute velocity component: below VelCritical gives 1, at or above
    /// VelLimit2 gives 3, anything between gives 2. The result is null when any component is
    /// missing.
    /// </summary>
    public int? Geschw_in_Gruppe(double grenze_1, double grenze_2)
    {
      // The passed limits are replaced by the configured constants before use.
      grenze_1 = GeneralApp.Constants.VelCritical();
      grenze_2 = GeneralApp.Constants.VelLimit2();

      if ((this.vx != null) &&
          (this.vy != null) &&
          (this.vz != null)) 
      {
        Nullable<double> max = Math.Max(Math.Max(Math.Abs(this.vx.Value),
                                              Math.Abs(this.vy.Value)),
                                              Math.Abs(this.vz.Value));

        if (max < grenze_1) return 1; //Gruppe 1

        if (max >= grenze_2) return 3; //Gruppe 3

        return 2;
      }

      return null;
    }

    /// <summary>
    /// Largest absolute deflection component, or null when the record has no d056 values.
    /// </summary>
    public Nullable<Double> geschw_Ausl_TK_Max()
    {
      if ((this.tkx != null) &&
        (this.tky != null) &&
        (this.tkz != null))
      {
        return Math.Max(Math.Max(Math.Abs(this.tkx.Value),
                                              Math.Abs(this.tky.Value)),
                                              Math.Abs(this.tkz.Value));
      }

      return null;
      
    }
    
    // gibt true zurück, wenn eine der Deflektionen bzw einer der Geschwindigkeitswerte für Critical spricht.
    public Nullable<bool> IsCritical()
    {
      // Stays null only when neither velocities nor deflections exist. Either value at or above
      // its critical limit gives true, and the deflection branch never turns a true from velocity
      // back to false.
      Nullable<bool> result = null;

      Nullable<Double> geschw = this.geschw_Ausl_V_Max();
      Nullable<Double> tk = this.geschw_Ausl_TK_Max();

      if (geschw != null)
      {
        if (geschw.Value >= GeneralApp.Constants.VelCritical()) 
        {
          result = true;
        }
        else 
        {
          result = false;
          
        }
      
      }

      if (tk != null)
      {
        if (tk.Value >= GeneralApp.Constants.DeflCritical())
        {
          result = true;
        }
        else 
        {
          if (result == true)
          {
            // bleibt true wegen Geschwindigkeit
          }
          else
          {
            result = false;
          }
          
        }
      }

      return result;

    }
    
    /// <summary>
    /// Largest absolute velocity component, for example -3, 1, 2 gives 3. It is null if any
    /// component is null, including when the d055 line was rejected.
    /// </summary>
    public Nullable<Double> geschw_Ausl_V_Max()
    {
      Nullable<Double> result = null;

      if ((this.vx != null) &&
        (this.vy != null) &&
        (this.vz != null))
      {
        result = Math.Max(Math.Max(Math.Abs(this.vx.Value),
                                              Math.Abs(this.vy.Value)),
                                              Math.Abs(this.vz.Value));
      }

      return result;
      
    }

    /// <summary>
    /// Starts at SONST, and for probe-head records each later check overrides earlier ones. Once
    /// REMPEL is set, only the probe changer check can replace it, and RDS records keep SONST.
    /// </summary>
    private CollReasonType get_kollgrund()
    {
      // Setze diskreten Kollisionsgrund: rempel, Ref, Pult, user (pendant zum user=90)

      CollReason = CollReasonType.SONST;

      if (CollType == CollTypeType.PROBEHEAD)
      {

        // A lifted comparison: null compares unequal to 0, so only an accepted line whose three
        // components are all zero gives REMPEL.
        if (geschw_Ausl_V_Max() == 0)
          CollReason = CollReasonType.REMPEL;

        String Zustände_Antastung = "\"#&*+./2367:;>?BCFGJKNORSVWZ[^_bcfgjknorsvwz{~’¢£¦§ª«®¯²³¶·º»¾¿ÂÃÆÇÊËÎÏÒÓÖ×ÚÛÞßâãæçêëîïòóö÷úûþÿ";
        // The twelfth character of status; status must be non-null and at least 12 characters
        // long.
        string aktuell = status.Substring(11, 1);

        // A status character found in this fixed set makes the record REF, unless it is REMPEL or
        // the trigger mentions joystick execution.
        if (Zustände_Antastung.Contains(aktuell))
        {
          if (CollReason != CollReasonType.REMPEL)
          {
            // This Contains is case-sensitive, while the later checks lower-case the text first.
            if (!Koll_ausloeser.Contains("joystick execution")) // schreibe ref aber nicht bei "joystick execution"
            {
              CollReason = CollReasonType.REF; // Verast bew. gg Nullwert
            }
          }
        }


        if (CollReason != CollReasonType.REMPEL)
        {
          // Needs the whole lower-cased trigger to equal the phrase, not just contain it.
          if (Koll_ausloeser.ToLower().Equals("joystick execution")) CollReason = CollReasonType.PULT;
        }

        // This check is not guarded, so it replaces any earlier reason, REMPEL included.
        if (Koll_ausloeser.ToLower().Contains("probe changer")) CollReason = CollReasonType.PROBE;

        if (Koll_ausloeser.ToLower().Contains("probing deflection"))
        {
          if (CollReason != CollReasonType.REMPEL)
            CollReason = CollReasonType.ANTAST;
        }
        // The last check, so it wins over every reason except REMPEL, including PROBE and ANTAST.
        if (Koll_ausloeser.ToLower().Contains("command execution"))
        {
            if (CollReason != CollReasonType.REMPEL)
                CollReason = CollReasonType.COMMAND;
        }
      }

      return CollReason;
    }
    
    
    // PostgreSQL statements

    private static String SqlText(String value)
    {
      // Doubles single quotes for SQL literals (a'b becomes a''b). A null result is rendered by
      // string.Format as empty text, giving ''.
      return value == null ? null : value.Replace("'", "''");
    }
      
    /// <summary>
    /// Nullable measurements are added only when set, so a missing value leaves its column out of
    /// the statement.
    /// </summary>
    public String pgSQLInsert()
    {
      System.Collections.Generic.Dictionary<String, String> dict = new Dictionary<string, string>();

      // en-US makes F3 write a decimal point whatever the machine culture, so 12.3456 becomes
      // "12.346".
      System.Globalization.CultureInfo en = new System.Globalization.CultureInfo("en-US");

      dict.Add("sernr", string.Format("'{0}'", SqlText(get_sernr())));
      dict.Add("sensor", string.Format("'ID:{0}'", SqlText(this.PHID)));
      dict.Add("status", string.Format("'{0}'", SqlText(this.status)));
      if (this.posx != null) dict.Add("posx", this.posx.Value.ToString("F3",en));
      if (this.posy != null) dict.Add("posy", this.posy.Value.ToString("F3", en));
      if (this.posz != null) dict.Add("posz", this.posz.Value.ToString("F3", en));
      if (this.posa != null) dict.Add("posa", this.posa.Value.ToString("F3", en));
      if (this.vx != null) dict.Add("vx", this.vx.Value.ToString("F3", en));
      if (this.vy != null) dict.Add("vy", this.vy.Value.ToString("F3", en));
      if (this.vz != null) dict.Add("vz", this.vz.Value.ToString("F3", en));
      if (this.vges != null) dict.Add("vg", this.vges.Value.ToString("F3", en));
      if (this.tkx != null) dict.Add("tkx", this.tkx.Value.ToString("F3", en));
      if (this.tky != null) dict.Add("tky", this.tky.Value.ToString("F3", en));
      if (this.tkz != null) dict.Add("tkz", this.tkz.Value.ToString("F3", en));
      if (this.tkv != null) dict.Add("tkv", this.tkv.Value.ToString("F3", en));
      dict.Add("zugriff", string.Format("'{0}'", SqlText(this.ZugriffTxt)));
      // Recombines PHID and SensorID in the same "ID: ... SensorId:" form the d051 line used.
      dict.Add("carrier", string.Format("'ID:{0}  SensorId:{1}'  ", SqlText(this.PHID), SqlText(this.SensorID)));
      // Both tstamp and tstampe are taken from start.
      dict.Add("tstamp", string.Format(" timestamp '{0}' ", GeneralApp.Tools.CreatePGTimestamp(this.start)));
      dict.Add("tstampe", string.Format(" timestamp '{0}' ", GeneralApp.Tools.CreatePGTimestamp(this.start)));

      StringBuilder sb_cols = new StringBuilder();
      StringBuilder sb_vals = new StringBuilder();
      sb_cols.Append("(");
      sb_vals.Append("(");
      // Columns and values come from the same loop, so each value stays aligned with its column.
      foreach (String key in dict.Keys)
      {
        sb_cols.Append(key + " ,");
        sb_vals.Append(dict[key] + " ,");
      }
      // lösche das abschließende " ,"
      sb_cols.Remove(sb_cols.Length - 2, 2);
      // Drops the final " ," so "(sernr ,sensor ," becomes "(sernr ,sensor"; sernr is always
      // present, so there is always one to remove.
      sb_vals.Remove(sb_vals.Length - 2, 2);

      sb_cols.Append(")");
      sb_vals.Append(")");




      return string.Format("INSERT INTO kollision {0}    VALUES {1}",sb_cols.ToString(),sb_vals.ToString());
    }

    /// <summary>
    /// Counts rows with the same escaped sernr and the same timestamp text that pgSQLInsert writes
    /// into tstamp.
    /// </summary>
    public String pgSQLExists()
    {
      return string.Format("SELECT count (sernr) " +
                                      "FROM kollision where sernr = '{0}' and tstamp = timestamp '{1}'",
                                      SqlText(this.sernr), GeneralApp.Tools.CreatePGTimestamp(this.start));
    }

  }
}
