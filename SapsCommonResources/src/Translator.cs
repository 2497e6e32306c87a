using System;
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Text;
using System.Threading;

namespace SapsCommonResources
{
	/// <summary>
	/// gettext-style translation for the SAPS programs. Texts are looked up by their English
	/// original in PO catalogs under "locale/&lt;language&gt;/" beside the program:
	/// SapsCommonResources.po for the user interface and Drugs.po for the drug library (names,
	/// categories, routes and other drug texts, told apart by msgctxt "name", "category", "route"
	/// and "string"). A text without a translation is returned as it is. Drug route pictures are
	/// read from "Images/Drugs/&lt;name&gt;.png"; a missing picture is a blank placeholder.
	/// </summary>
	public static class Translator
	{
		private const string UiCatalog = "SapsCommonResources.po";
		private const string DrugCatalog = "Drugs.po";
		private static readonly object sync = new object();
		private static CultureInfo locale = CultureInfo.CurrentUICulture;
		private static Dictionary<string, string> uiTexts;
		private static Dictionary<string, string> drugTexts;
		private static readonly Dictionary<string, Image> drugImages = new Dictionary<string, Image>();
		private static bool bridgeEnabled = true;

		/// <summary>
		/// Folder holding "locale" and "Images"; the program's folder unless set.
		/// </summary>
		public static string BaseFolder { get; set; } = AppDomain.CurrentDomain.BaseDirectory;

		/// <summary>
		/// The language the texts are translated to. Setting it drops the loaded catalogs.
		/// </summary>
		public static CultureInfo Locale
		{
			get { return locale; }
			set
			{
				lock (sync)
				{
					locale = value ?? CultureInfo.InvariantCulture;
					uiTexts = null;
					drugTexts = null;
				}
			}
		}

		/// <summary>
		/// The language of the drug alias lists: the translation language.
		/// </summary>
		public static CultureInfo DrugAliasLocation
		{
			get { return locale; }
		}

		public static void SapsCommonResourcesBridge_disableBridge()
		{
			bridgeEnabled = false;
		}

		/// <summary>
		/// Takes the language from a "lang=&lt;culture&gt;" start argument (for instance lang=de
		/// or lang=nb-NO), else defaultLanguage, and makes it the translation language and the
		/// thread's UI culture.
		/// </summary>
		public static void setCultureInfoFromStartArgs(string[] args, string defaultLanguage)
		{
			string language = defaultLanguage;
			if (args != null)
			{
				foreach (string arg in args)
				{
					int eq = arg.IndexOf('=');
					if (eq > 0 && arg.Substring(0, eq).Trim().Equals("lang", StringComparison.OrdinalIgnoreCase))
					{
						string value = arg.Substring(eq + 1).Trim().Trim('"');
						if (value.Length > 0)
						{
							language = value;
						}
					}
				}
			}
			CultureInfo culture;
			try
			{
				culture = new CultureInfo(language);
			}
			catch (CultureNotFoundException)
			{
				culture = new CultureInfo(defaultLanguage);
			}
			Locale = culture;
			Thread.CurrentThread.CurrentUICulture = culture;
		}

		/// <summary>
		/// Translates a user interface text; shortText asks for the short form (msgctxt "short")
		/// where the catalog has one.
		/// </summary>
		public static string gettextTranslate(string text, bool shortText = false)
		{
			if (string.IsNullOrEmpty(text))
			{
				return text;
			}
			Dictionary<string, string> texts = catalog(ref uiTexts, UiCatalog);
			string result;
			if (shortText && texts.TryGetValue(key("short", text), out result))
			{
				return result;
			}
			return texts.TryGetValue(key(null, text), out result) ? result : text;
		}

		public static string drugNameTranslate(string name)
		{
			return drugTranslate("name", name);
		}

		public static string drugCategoryTranslate(string category)
		{
			return drugTranslate("category", category);
		}

		public static string drugAdminTypeTranslate(string adminType)
		{
			return drugTranslate("route", adminType);
		}

		public static string drugStringTranslate(string text)
		{
			return drugTranslate("string", text);
		}

		/// <summary>
		/// The drug picture of the given name for the translation language: the language's own
		/// "Images/Drugs/&lt;language&gt;/&lt;name&gt;.png" if there is one, else the common
		/// "Images/Drugs/&lt;name&gt;.png", else a blank 48 x 48 picture.
		/// </summary>
		public static Image drugImageTranslate(string name)
		{
			lock (sync)
			{
				Image image;
				if (drugImages.TryGetValue(name, out image))
				{
					return image;
				}
				string folder = Path.Combine(Path.Combine(BaseFolder, "Images"), "Drugs");
				string[] candidates =
				{
					Path.Combine(Path.Combine(folder, locale.TwoLetterISOLanguageName), name + ".png"),
					Path.Combine(folder, name + ".png")
				};
				foreach (string path in candidates)
				{
					if (File.Exists(path))
					{
						using (Image loaded = Image.FromFile(path))
						{
							image = new Bitmap(loaded);
						}
						break;
					}
				}
				if (image == null)
				{
					image = new Bitmap(48, 48);
				}
				drugImages[name] = image;
				return image;
			}
		}

		private static string drugTranslate(string context, string text)
		{
			if (string.IsNullOrEmpty(text))
			{
				return text;
			}
			Dictionary<string, string> texts = catalog(ref drugTexts, DrugCatalog);
			string result;
			if (texts.TryGetValue(key(context, text), out result) || texts.TryGetValue(key(null, text), out result))
			{
				return result;
			}
			return text;
		}

		private static string key(string context, string text)
		{
			return context == null ? text : context + "\u0004" + text;
		}

		private static Dictionary<string, string> catalog(ref Dictionary<string, string> cache, string fileName)
		{
			lock (sync)
			{
				if (cache == null)
				{
					cache = new Dictionary<string, string>();
					string localeFolder = Path.Combine(BaseFolder, "locale");
					foreach (string language in new string[] { locale.Name, locale.TwoLetterISOLanguageName })
					{
						if (language.Length == 0)
						{
							continue;
						}
						string path = Path.Combine(Path.Combine(localeFolder, language), fileName);
						if (File.Exists(path))
						{
							PoCatalog.Read(path, cache);
							break;
						}
					}
				}
				return cache;
			}
		}
	}

	/// <summary>
	/// Reads the msgctxt/msgid/msgstr entries of a gettext PO file (UTF-8). Entries with an empty
	/// msgstr, and the header entry, are left out.
	/// </summary>
	public static class PoCatalog
	{
		public static void Read(string path, Dictionary<string, string> into)
		{
			string context = null, id = null, str = null;
			string current = null;
			foreach (string raw in File.ReadAllLines(path, Encoding.UTF8))
			{
				string line = raw.Trim();
				if (line.Length == 0 || line.StartsWith("#"))
				{
					if (line.Length == 0)
					{
						add(into, ref context, ref id, ref str);
						current = null;
					}
					continue;
				}
				if (line.StartsWith("msgctxt "))
				{
					add(into, ref context, ref id, ref str);
					context = unquote(line.Substring(8));
					current = "ctxt";
				}
				else if (line.StartsWith("msgid "))
				{
					if (id != null)
					{
						string keepContext = str == null ? context : null;
						add(into, ref context, ref id, ref str);
						context = keepContext;
					}
					id = unquote(line.Substring(6));
					current = "id";
				}
				else if (line.StartsWith("msgstr "))
				{
					str = unquote(line.Substring(7));
					current = "str";
				}
				else if (line.StartsWith("\""))
				{
					string more = unquote(line);
					if (current == "ctxt") context += more;
					else if (current == "id") id += more;
					else if (current == "str") str += more;
				}
			}
			add(into, ref context, ref id, ref str);
		}

		private static void add(Dictionary<string, string> into, ref string context, ref string id, ref string str)
		{
			if (!string.IsNullOrEmpty(id) && !string.IsNullOrEmpty(str))
			{
				into[context == null ? id : context + "\u0004" + id] = str;
			}
			context = null;
			id = null;
			str = null;
		}

		private static string unquote(string s)
		{
			s = s.Trim();
			if (s.Length >= 2 && s[0] == '"' && s[s.Length - 1] == '"')
			{
				s = s.Substring(1, s.Length - 2);
			}
			StringBuilder sb = new StringBuilder(s.Length);
			for (int i = 0; i < s.Length; i++)
			{
				char c = s[i];
				if (c == '\\' && i + 1 < s.Length)
				{
					char n = s[++i];
					switch (n)
					{
						case 'n': sb.Append('\n'); break;
						case 't': sb.Append('\t'); break;
						case 'r': sb.Append('\r'); break;
						default: sb.Append(n); break;
					}
				}
				else
				{
					sb.Append(c);
				}
			}
			return sb.ToString();
		}
	}
}
