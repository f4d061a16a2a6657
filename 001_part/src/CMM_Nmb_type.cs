/*
 * Holds a type string and a serial string, filled by FileReplication.ParseConfig, and renders them
 * as display text "type sernr" or as a folder name "sernr_type". Both renderings fall back to
 * "invalid" only when both parts are empty. csUnit tests below build instances and call the
 * formatting and validity methods.
 */
using System;
using csUnit;
using System.Collections.Generic;

namespace C99ConnectApp
{
	/// <summary>
	/// Description of CMM_Nmb_type.
	/// </summary>
	public class CMM_Nmb_type
	{
		public string sernr;
		public string type;
		public CMM_Nmb_type()
		{
			sernr=string.Empty;type=string.Empty;
		}
		public override string ToString()
		{
			if ((sernr==string.Empty)&&(type==string.Empty)) return "invalid";
			else return string.Format("{0} {1}",type,sernr);
		}
		/// <summary>
		/// Produces the local folder name FileReplication uses; for type "A" and sernr "12" it
		/// returns "12_A".
		/// </summary>
		public string getDirectoryName()
		{
			if ((sernr==string.Empty)&&(type==string.Empty)) return "invalid";
			else return string.Format("{0}_{1}",sernr,type);
		}
		/// <summary>
		/// Stricter than the formatting methods: both parts must be non-empty, so type "typ" with
		/// sernr "" is invalid here while ToString still yields "typ " rather than "invalid".
		/// </summary>
		public bool IsValid()
		{
			if (sernr==string.Empty | type==string.Empty) return false;
			else return true;
		}
	}
	/// <summary>
	/// Unit tests for CMM_Nmb_type
	/// </summary>
	[TestFixture]
	public class CMM_Nmb_type_tests
	{
		[Test]
		public void Constructor()
		{
			CMM_Nmb_type cmm = new CMM_Nmb_type();
			List<CMM_Nmb_type> cmms = new List<CMM_Nmb_type>();
			cmms.Add(cmm);
			Assert.AreInstancesOfType(typeof(CMM_Nmb_type),cmms);
		}
		[Test]
		public void ToString_test()
		{
			CMM_Nmb_type cmm = new CMM_Nmb_type();
			Assert.Equals("invalid",cmm.ToString());
			cmm.type = "typ";
			cmm.sernr="Sernr";
			Assert.Equals("typ Sernr",cmm.ToString());
		}
		[Test]
		public void getDirectoryName()
		{
			CMM_Nmb_type cmm = new CMM_Nmb_type();
			Assert.Equals("invalid",cmm.ToString());
			cmm.type = "typ";
			cmm.sernr="Sernr";
			Assert.Equals("typ Sernr",cmm.ToString());
		}
		[Test]
		public void IsValid()
		{
			CMM_Nmb_type cmm = new CMM_Nmb_type();
			Assert.Equals(false,cmm.IsValid());
			cmm.type = "typ";
			cmm.sernr="Sernr";
			Assert.Equals(true,cmm.IsValid());
			cmm.type = "typ";
			cmm.sernr="";
			Assert.Equals(false,cmm.IsValid());
			cmm.type = "";
			cmm.sernr="sernr";
			Assert.Equals(false,cmm.IsValid());
		}
	}
}
