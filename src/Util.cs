/*
 * A single shared instance, made on first use, holds named RangeHandler objects and offers text
 * helpers. Line breaks are stored as "<br>" and turned back into the platform newline, and
 * bracketed names in a message are replaced by fields of a member row, whose index comes from the
 * handler saved under Constants.QRCODE_MATRIKEL. That handler must be saved before any text with
 * brackets is handled. User settings live as key#value lines in a file under the personal folder;
 * the file is read again on each lookup and written whole on each save.
 */
using log4net;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Text;

namespace DRAVATRO
{
	public class MUtil
	{
        private static MUtil mInstance;
		private Dictionary<String, RangeHandler> mRanges = new Dictionary<String, RangeHandler>();

        private MUtil()
        {
		}

		public static MUtil getInstance()
		{
            // The first call creates the instance and every later call returns that same one.
            if (mInstance == null)
            {
                mInstance = new MUtil();
            }
            return mInstance;
		}

		internal RangeHandler GetRangeHandler(String key )
		{
			// The dictionary indexer throws for a key that was never saved.
			return mRanges[key];
		}

		internal void SparaRangeHandler( String key, RangeHandler handler)
		{
			mRanges[key] = handler;
		}

		internal String FixaTillText(String[] medlemsrad, String text) 
		{

			// "\r\n" must go first, so "a\r\nb" gives "a<br>b" and not "a<br><br>b".
			String retur = text.Replace( "\r\n", "<br>" );
			retur = retur.Replace( "\n", "<br>" );
			retur = retur.Replace( "\r", "<br>" );
			return FixaTillParametrar(medlemsrad, retur);
		}

        internal String FixaTillParametrar(String[] medlemsrad, String meddelande)
		{
			List<String> ps = getInstance().FindParameters(meddelande); 
			foreach( String p in ps )
			{
				// A name for which the handler gives -1 stays in the text with its brackets;
				// otherwise, for example, "[X]" with index 2 becomes medlemsrad[2].
				int indx = GetRangeHandler(Constants.QRCODE_MATRIKEL).GetIndex(p);
				if (  indx != -1 )
				{
					// Replace changes every occurrence at once, so a name found twice does no
					// harm.
					meddelande = meddelande.Replace( "["+p+"]", medlemsrad[indx] );
				}
			}
			return meddelande;
		}

		internal Byte[] ImageToByte2(Image img)
		{
			using (MemoryStream ms = new MemoryStream())
			{
				// The image is always encoded as PNG, whatever its own format.
				img.Save(ms, System.Drawing.Imaging.ImageFormat.Png);
				return ms.ToArray();
			}
		}

		internal Byte[] ImageToByte(Image img)
		{
			ImageConverter converter = new ImageConverter();
			return (byte[])converter.ConvertTo(img, typeof(byte[]));
		}

		internal String LasMeddelande( String text)
		{
			return text.Replace("<br>", Environment.NewLine);
		}
		
		internal String SparaMeddelande( String text)
		{
			return text.Replace( "\r\n", "<br>" ).Replace( "\n", "<br>" ).Replace( "\r", "<br>");
		}

		internal List<String> FindParameters(String str)
		{
			if (String.IsNullOrEmpty(str))
			{
				return new List<String>();
			}
			List<String> strList = new List<String>();
			Stack stack = new Stack();
			// Each ']' pairs with the latest unpaired '['. Tracing "[a[b]]" gives "b" first, then
			// "a[b]". A ']' with no open '[' is ignored, and an unclosed '[' yields nothing.
			for (int i = 0; i < str.Length; i++) {
				if (str[i] == '[')
				{
					stack.Push(i);
				}
				else if (str[i] == ']' && stack.Count > 0)
				{
					int start = (int)stack.Peek();
					stack.Pop();
					int length = i - 1 - start;
					String sa = str.Substring(start + 1, length);
					strList.Add(sa);
				}
			}
			return strList;
		}

		/// <summary>
		/// Opens the file or folder with the program the system associates with it. Mono on Linux
		/// finds xdg-open for Process.Start(file) but never runs it, so there it is called by name.
		/// </summary>
		internal void Oppna(String sokvag)
		{
			// The quotes keep a path that holds spaces as one argument.
			if (Environment.OSVersion.Platform == PlatformID.Unix)
				Process.Start("xdg-open", "\"" + sokvag + "\"");
			else
				Process.Start(sokvag);
		}

		public String getFileName(String dir, String file)
		{
			String fromFilePath = String.Format("{0}{1}{2}", dir, Path.DirectorySeparatorChar, file);
			if (!File.Exists(fromFilePath))
			{
				// When the file is missing, a message string takes the place of the path.
				return "Filen saknas:" + fromFilePath;
			}
			return fromFilePath;
		}


		/* Spara configuration */
		internal static String USERSETTINGS = "DRAVATRO.txt";
		private String GetUserConfigPath()
		{
			return Environment.GetFolderPath(Environment.SpecialFolder.Personal) + Path.DirectorySeparatorChar + ".dravatro" + Path.DirectorySeparatorChar + Constants.USERSETTINGS;
		}

		public String GetConfigValue(String key)
		{
			// An unreadable file, signalled by null, counts as having no settings, so an unknown
			// key gives an empty string.
			foreach(ConfigSetting cs in GetUserSettings() ?? new ConfigSetting[0])
			{
				if (cs.Key == key)
				{
					return cs.Value;
				}
			}
			return String.Empty;
		}

		public void SaveSetting(String key, String value)
		{
			try
			{
				List<ConfigSetting> newsettings = new List<ConfigSetting>();
				var settings = GetUserSettings();
				// A settings file that cannot be read now is left as it is, not written over.
				if (settings == null)
					return;
				bool bFound = false;
				for (int i = 0; i < settings.Length; i++)
				{
					ConfigSetting setting = settings[i];
					if (setting.Key == key)
					{
						// setting is a copy of the struct, so the changed value reaches the file
						// only because this copy is then added to newsettings.
						setting.Value = value;
						bFound = true;
					}
					newsettings.Add(setting);
				}
				if (!bFound)
				{
					newsettings.Add(new ConfigSetting(key, value));

				}
				StringBuilder sb = new StringBuilder();
				foreach (ConfigSetting conf in newsettings)
				{
					sb.Append(conf.Key);
					sb.Append("#");
					sb.AppendLine(conf.Value);
				}
				if(!Directory.Exists(Path.GetDirectoryName(GetUserConfigPath())))
				{
					Directory.CreateDirectory(Path.GetDirectoryName(GetUserConfigPath()));
				}
				// Any failure while writing is swallowed by the catch below, so a save can fail
				// without notice.
				File.WriteAllText(GetUserConfigPath(), sb.ToString());
			}
			catch (Exception)
			{
			}

		}
		private ConfigSetting[] GetUserSettings()
		{
			try
			{
				String file = GetUserConfigPath();

				if (!File.Exists(file))
				{
					// A missing file reads as empty, which lets SaveSetting create it.
					return new ConfigSetting[0];
				}
				String[] lines = File.ReadAllLines(file);
				List<ConfigSetting> settings = new List<ConfigSetting>();
				foreach (String line in lines)
				{
					// Only the first '#' divides, so a value may hold '#' itself.
					String[] lineparts = line.Split(new char[] { '#' }, 2);
					try
					{
						// A line with no '#' splits into one part, so index 1 throws and that line
						// is skipped.
						settings.Add(new ConfigSetting(lineparts[0], lineparts[1]));
					}
					catch (Exception)
					{
					}
				}
				return settings.ToArray();
			}
			catch (Exception)
			{
			}
			// The file is there but could not be read.
			return null;
		}

	}

	/// <summary>
	/// ConfigSetting is a value type, so changes made to a copy do not reach the original.
	/// </summary>
	public struct ConfigSetting
	{
		private String mKey;
		private String mValue;

		public ConfigSetting(String key, String value)
		{
			mKey = key;
			mValue = value;
		}

		public String Key
		{
			get { return mKey; }
			set { mKey = value; }
		}

		public String Value
		{
			get { return mValue; }
			set { mValue = value; }
		}
	}

	internal static class IntExtensions
	{
		internal static String ToStringLookup(this int value)
		{
			return value.ToString();
		}
	}

}
