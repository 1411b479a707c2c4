/*
 * Loads a connection string and a batch size once and hands them out through a shared instance.
 * The constructor reads the running web application's settings. If that step throws, it falls back
 * to scanning a config file next to the calling assembly for elements that carry key and value
 * attributes.
 */
using System;
using System.Xml;
using System.Diagnostics;
using System.Web;
using System.Configuration;
using System.Web.UI;
using System.IO;
namespace ZalriLor.Facade
{
	internal class ReadConfig
	{
		#region members


       #region instance
        private static ReadConfig m_inst = null;
        #endregion

        
		private string  CONNECTSTRING_KEYNAME = "SqlConnectString";

		private string MAXRECORDONCEGET_KEYNAME = "MaxRecordOnceGet";
		
		private string _ConnectString = "";		
		/// <summary>
		/// Default used when the fallback file lacks the key, e.g. no MaxRecordOnceGet entry leaves
		/// 10.
		/// </summary>
		private int _MaxRecordOnceGet = 10;

		#endregion

		#region properties
		public string ConnectString
		{
			get{
				return _ConnectString;
			}
			set {
				_ConnectString=value;
			}
		}

		public int MaxRecordOnceGet
		{
			get
			{
				return _MaxRecordOnceGet;
			}
			set
			{
				_MaxRecordOnceGet = value;
			}
		}

		#endregion
		#region  Constructor & destructor

        public ReadConfig()
		{
			ReadFile();
		}

        #endregion
        #region instance
        public static  ReadConfig GetInstance()
        {
             // Checking and creating under one lock means concurrent first callers share a single
             // instance and the settings are read only once.
             lock(typeof(ReadConfig))
            {
                if(m_inst == null)
                    m_inst = new ReadConfig();
            }
            return m_inst;
        }
        #endregion 




        #region member functions
        private void ReadFile()
		{
			string file = "";
			// Any exception here, such as having no current HttpContext outside a web request or a
			// non-numeric batch size, switches to the file fallback.
			try
			{
				//从web.config中获得
				file = HttpContext.Current.Server.MapPath("/ZalriLorServer") + "\\web.config";
				ConnectString = ConfigurationSettings.AppSettings[CONNECTSTRING_KEYNAME];
				MaxRecordOnceGet = Convert.ToInt16(ConfigurationSettings.AppSettings[MAXRECORDONCEGET_KEYNAME]);
			}
			catch
			{
				//从当前bin目录中获得				
				file = Path.GetDirectoryName(System.Reflection.Assembly.GetCallingAssembly().Location) + "\\ZalriLorServer.config";
				ConnectString = GetConfig(file,CONNECTSTRING_KEYNAME);				
				string maxRecordOnceGet = GetConfig(file,MAXRECORDONCEGET_KEYNAME);
				// A missing file or key keeps the default batch size.
				if(maxRecordOnceGet.Length>0)
					MaxRecordOnceGet = Convert.ToInt16(maxRecordOnceGet);
			}
		}

		private string GetConfig(string file,string key)
		{
			XmlTextReader reader = null;
			string strResult = string.Empty;
			try
			{
				reader = new XmlTextReader(file);
				// A null resolver stops the reader from fetching external DTDs or entities that
				// the file refers to.
				reader.XmlResolver = null;
				while(reader.Read())
				{
					switch(reader.NodeType)
					{
						case XmlNodeType.Element:
							if(reader.HasAttributes)
							{
								// Any element with this key attribute matches; a match with an
								// empty value is ignored and the scan goes on.
								if (reader["key"]==key)
									strResult = reader["value"];
							}
							break;
					}
					// The scan stops at the first non-empty value, so later duplicates of the key
					// are never read.
					if(strResult.Length>0)
						break;
				}
				return strResult;
			}
			catch(Exception ex)
			{
				// Because the loop exits as soon as a value is found, an error here means nothing
				// was found yet, so the caller gets an empty string.
				Trace.WriteLine(ex.Message);
				return strResult;
			}
			finally
			{
				if(reader!=null)
					reader.Close();
			}
		}
        #endregion
    }
}
