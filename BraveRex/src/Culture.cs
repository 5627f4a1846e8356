#region Using Directives
using System;
using System.Collections.Generic;
using System.Text;
using System.IO;
using System.Globalization;
using System.Resources;
using System.Windows;
using System.Windows.Resources;
using System.Runtime.CompilerServices;
using System.Windows.Threading;
using System.Threading;
using Microsoft.Win32;
#endregion
namespace BraveRex
{
	/// <summary>
	/// Contains a list of supported UI cultures and utility functions related to
	/// UI culture and globalization in general.
	/// </summary>
	public static class Culture
	{
		/// <summary>
		/// Initializes the culture separator, the registry value names and the cached cultures.
		/// </summary>
		static Culture()
		{
			// static initialisation of CultureSeparator array so arrays initialisation can happen only once
			CultureSeparator = new char[] { '-' };

			#region Culture names
			UICultureRegValue = OCJMNCOPBLKPCMPFDOHJFJFPLCDKOMNBKDGK.BEEIBCCMONLOHDHGOJDAKHLPFIJHGBBNCIOG.FFOHOPFCEFIGBDCBAJLKKNMGIHLKBOFMLEFI(10134);
			ReportCultureRegValue = OCJMNCOPBLKPCMPFDOHJFJFPLCDKOMNBKDGK.BEEIBCCMONLOHDHGOJDAKHLPFIJHGBBNCIOG.FFOHOPFCEFIGBDCBAJLKKNMGIHLKBOFMLEFI(10152);
			NationalAnnexRegValue = OCJMNCOPBLKPCMPFDOHJFJFPLCDKOMNBKDGK.BEEIBCCMONLOHDHGOJDAKHLPFIJHGBBNCIOG.FFOHOPFCEFIGBDCBAJLKKNMGIHLKBOFMLEFI(10182);

			registryRoot = OCJMNCOPBLKPCMPFDOHJFJFPLCDKOMNBKDGK.BEEIBCCMONLOHDHGOJDAKHLPFIJHGBBNCIOG.FFOHOPFCEFIGBDCBAJLKKNMGIHLKBOFMLEFI(10212);
			registryKeySeparator = OCJMNCOPBLKPCMPFDOHJFJFPLCDKOMNBKDGK.BEEIBCCMONLOHDHGOJDAKHLPFIJHGBBNCIOG.FFOHOPFCEFIGBDCBAJLKKNMGIHLKBOFMLEFI(10232);
			#endregion

			#region UI Culture
			// All cultures start as null and are captured lazily on first use, not when the class
			// loads.
			uiCulture = null;
			#endregion

			#region Report Culture
			reportCulture = null;
			#endregion

			#region Annex
			nationalAnnex = null;
			#endregion

			#region Next cultures
			nextUICulture = null;
			nextReportCulture = null;
			nextNationalAnnex = null;
			#endregion
		}

		#region Culture constants
		/// <summary>
		/// US English culture.
		/// </summary>
		public const string en_US = "en-US";

		/// <summary>
		/// French culture.
		/// </summary>
		public const string fr_FR = "fr-FR";

		/// <summary>
		/// Polish culture.
		/// </summary>
		public const string pl_PL = "pl-PL";

		/// <summary>
		/// Russian culture.
		/// </summary>
		public const string ru_RU = "ru-RU";

		/// <summary>
		/// Belgian Dutch culture.
		/// </summary>
		public const string nl_BE = "nl-BE";

		/// <summary>
		/// Bulgarian culture.
		/// </summary>
		public const string bg_BG = "bg-BG";

		/// <summary>
		/// Danish culture.
		/// </summary>
		public const string da_DK = "da-DK";

		/// <summary>
		/// Finnish culture.
		/// </summary>
		public const string fi_FI = "fi-FI";

		/// <summary>
		/// Spanish culture.
		/// </summary>
		public const string es_ES = "es-ES";

		/// <summary>
		/// German culture.
		/// </summary>
		public const string de_DE = "de-DE";

		/// <summary>
		/// Portuguese culture.
		/// </summary>
		public const string pt_PT = "pt-PT";

		/// <summary>
		/// Romanian culture.
		/// </summary>
		public const string ro_RO = "ro-RO";

		/// <summary>
		/// British English culture.
		/// </summary>
		public const string en_GB = "en-GB";

		/// <summary>
		/// Italian culture.
		/// </summary>
		public const string it_IT = "it-IT";

		/// <summary>
		/// Culture for Sweden (se-SE).
		/// </summary>
		public const string se_SE = "se-SE";
		#endregion

		#region Fields
		/// <summary>
		/// Separator between the language and the region part of a culture name.
		/// </summary>
		public static readonly char[] CultureSeparator;

		/// <summary>
		/// Registry value name of the UI culture.
		/// </summary>
		public static readonly string UICultureRegValue;

		/// <summary>
		/// Registry value name of the report culture.
		/// </summary>
		public static readonly string ReportCultureRegValue;

		/// <summary>
		/// Registry value name of the national annex.
		/// </summary>
		public static readonly string NationalAnnexRegValue;

		private static readonly string registryRoot;
		private static readonly string registryKeySeparator;

		private static CultureInfo uiCulture;
		private static CultureInfo reportCulture;
		private static CultureInfo nationalAnnex;

		private static CultureInfo nextUICulture;
		private static CultureInfo nextReportCulture;
		private static CultureInfo nextNationalAnnex;

		private static EventHandler<CultureChangingEventArgs> cultureChanging;

		private static HashSet<string> nationalAnnexNames;
		#endregion

		#region Events
		/// <summary>
		/// A culture is about to change.
		/// </summary>
		public static event EventHandler<CultureChangingEventArgs> CultureChanging
		{
			// Lock-free subscribe: the combined delegate is swapped in only if the field still
			// holds the value read. If another thread changed it in between, the loop retries with
			// the newer list, so no subscription is lost.
			add
			{
				EventHandler<CultureChangingEventArgs> culture_changing = cultureChanging;

				EventHandler<CultureChangingEventArgs> tmp;

				do
				{
					tmp = culture_changing;
					EventHandler<CultureChangingEventArgs> @new = (EventHandler<CultureChangingEventArgs>)Delegate.Combine(tmp, value);
					culture_changing = Interlocked.CompareExchange(ref cultureChanging, @new, tmp);
				} while (culture_changing != tmp);
			}
			// Same compare-and-swap loop as add, so a concurrent add or remove is never
			// overwritten.
			remove
			{
				EventHandler<CultureChangingEventArgs> culture_changing = cultureChanging;

				EventHandler<CultureChangingEventArgs> tmp;

				do
				{
					tmp = culture_changing;
					EventHandler<CultureChangingEventArgs> @new = (EventHandler<CultureChangingEventArgs>)Delegate.Remove(tmp, value);
					culture_changing =
						Interlocked.CompareExchange(ref cultureChanging, @new, tmp);
				} while (culture_changing != tmp);
			}
		}
		#endregion

		#region Properties
		/// <summary>
		/// Get or sets the current UI culture of the application.
		/// </summary>
		public static CultureInfo CurrentCulture
		{
			get
			{
				return GetCurrentCulture(CultureType.UICulture);
			}
			set
			{
				SetCurrentCulture(value, CultureType.UICulture);
			}
		}

		/// <summary>
		/// Get or sets the current culture of the generated reports.
		/// </summary>
		public static CultureInfo CurrentReportCulture
		{
			get
			{
				return GetCurrentCulture(CultureType.ReportCulture);
			}
			set
			{
				SetCurrentCulture(value, CultureType.ReportCulture);
			}
		}

		/// <summary>
		/// Get or sets the current national annex of a certain language
		/// </summary>
		public static CultureInfo CurrentNationalAnnex
		{
			get
			{
				return GetCurrentCulture(CultureType.NationalAnnex);
			}
			set
			{
				SetCurrentCulture(value, CultureType.NationalAnnex);
			}
		}

		/// <summary>
		/// Gets the UI culture the application started with.
		/// </summary>
		public static CultureInfo CurrentUICulture
		{
			get
			{
				// Before any get or set, uiCulture is still null. CurrentCulture then captures it
				// as a side effect.
				return uiCulture ?? CurrentCulture;
			}
		}
		#endregion

		#region GetCurrentCulture(CultureType cultureType)
		/// <summary>
		/// Gets the current culture for a given type.
		/// </summary>
		/// <param name="cultureType">Culture type.</param>
		/// <returns>current culture.</returns>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static CultureInfo GetCurrentCulture(CultureType cultureType)
		{
			CultureInfo current_culture;

			switch (cultureType)
			{
				case CultureType.UICulture:
					// The first call captures the thread's UI culture at that moment.
					// CurrentUICulture keeps returning it as the start culture.
					if (uiCulture == null)
					{
						uiCulture = CultureInfo.CurrentUICulture;
					}

					// The registry is read on every call, and a stored value always wins over the
					// captured start culture. Null means no key, a non-string value, an empty name
					// or a name that cannot be turned into a culture.
					current_culture = ReadCultureFromRegistry(cultureType);

					if (current_culture == null)
					{
						current_culture = uiCulture;
					}

					// Last resort, used only when neither the registry nor the captured culture
					// gives a value.
					if (current_culture == null)
					{
						current_culture = CultureInfo.GetCultureInfo(OCJMNCOPBLKPCMPFDOHJFJFPLCDKOMNBKDGK.BEEIBCCMONLOHDHGOJDAKHLPFIJHGBBNCIOG.FFOHOPFCEFIGBDCBAJLKKNMGIHLKBOFMLEFI(9842));
					}
					break;

				case CultureType.ReportCulture:
					if (reportCulture == null)
					{
						reportCulture = CultureInfo.CurrentUICulture;
					}

					current_culture = ReadCultureFromRegistry(cultureType);

					if (current_culture == null)
					{
						current_culture = reportCulture;
					}

					if (current_culture == null)
					{
						current_culture = CultureInfo.GetCultureInfo(OCJMNCOPBLKPCMPFDOHJFJFPLCDKOMNBKDGK.BEEIBCCMONLOHDHGOJDAKHLPFIJHGBBNCIOG.FFOHOPFCEFIGBDCBAJLKKNMGIHLKBOFMLEFI(9856));
					}
					break;

				case CultureType.NationalAnnex:
					// Unlike the UI and report cultures, the start culture is mapped to a
					// supported annex first, so an unsupported thread culture yields the default
					// annex.
					if (nationalAnnex == null)
					{
						nationalAnnex = GetNationalAnnexCulture(CultureInfo.CurrentUICulture);
					}

					current_culture = ReadCultureFromRegistry(cultureType);

					if (current_culture == null)
					{
						current_culture = nationalAnnex;
					}

					if (current_culture == null)
					{
						current_culture = CultureInfo.GetCultureInfo(OCJMNCOPBLKPCMPFDOHJFJFPLCDKOMNBKDGK.BEEIBCCMONLOHDHGOJDAKHLPFIJHGBBNCIOG.FFOHOPFCEFIGBDCBAJLKKNMGIHLKBOFMLEFI(9870));
					}
					break;

				default:
					current_culture = CultureInfo.GetCultureInfo(OCJMNCOPBLKPCMPFDOHJFJFPLCDKOMNBKDGK.BEEIBCCMONLOHDHGOJDAKHLPFIJHGBBNCIOG.FFOHOPFCEFIGBDCBAJLKKNMGIHLKBOFMLEFI(9884));
					break;
			}

			return current_culture;
		}
		#endregion

		#region GetNextCulture(CultureType cultureType)
		/// <summary>
		/// Gets the next culture for a given type.
		/// </summary>
		/// <param name="cultureType">Culture type.</param>
		/// <returns>The next culture.</returns>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static CultureInfo GetNextCulture(CultureType cultureType)
		{
			// Evaluated first so the start culture gets captured even when a next culture is
			// already set.
			CultureInfo current_culture = GetCurrentCulture(cultureType);

			CultureInfo next_culture;

			switch (cultureType)
			{
				case CultureType.UICulture:
					next_culture = nextUICulture;
					break;
				case CultureType.ReportCulture:
					next_culture = nextReportCulture;
					break;
				case CultureType.NationalAnnex:
					next_culture = nextNationalAnnex;
					break;
				default:
					next_culture = null;
					break;
			}

			// Until SetCurrentCulture has been called for this type, the next culture is the
			// current one.
			return next_culture ?? current_culture;
		}
		#endregion

		#region SetCurrentCulture(CultureInfo culture, CultureType cultureType)
		/// <summary>
		/// Sets the current culture.
		/// </summary>
		/// <param name="culture">The new culture info.</param>
		/// <param name="cultureType">The culture type that shall change.</param>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static void SetCurrentCulture(CultureInfo culture, CultureType cultureType)
		{
			CultureInfo old_culture;

			CultureChangingEventArgs ccea;

			switch (cultureType)
			{
				case CultureType.UICulture:
					if (uiCulture == null)
					{
						uiCulture = CultureInfo.CurrentUICulture;
					}

					// The next culture is recorded before listeners run, so GetNextCulture already
					// returns the new value inside a CultureChanging handler.
					nextUICulture = culture;

					// The thread's UI culture switches at once and stays switched even if a
					// listener sets SkipChanges. Only the registry write is skipped in that case.
					Thread.CurrentThread.CurrentUICulture = culture;
					break;

				case CultureType.ReportCulture:
					if (reportCulture == null)
					{
						reportCulture = CultureInfo.CurrentUICulture;
					}

					nextReportCulture = culture;
					break;

				case CultureType.NationalAnnex:
					if (nationalAnnex == null)
					{
						nationalAnnex = GetNationalAnnexCulture(CultureInfo.CurrentUICulture);
					}

					nextNationalAnnex = culture;
					break;
			}

			if (cultureChanging != null)
			{
				// Read before the registry write below, so for a stored value this is still the
				// previous culture. If nothing was stored, it falls back to the culture captured
				// at start.
				old_culture = GetCurrentCulture(cultureType);

				ccea = new CultureChangingEventArgs(old_culture, culture, cultureType);

				cultureChanging.Invoke(null, ccea);

				// SkipChanges leaves the stored registry value as it was. The next culture and
				// thread culture set above are not undone.
				if (ccea.SkipChanges)
				{
					return;
				}
			}

			// Runs with or without subscribers. A failed write is swallowed and the returned flag
			// is ignored here.
			WriteCultureToRegistry(culture, cultureType);
		}
		#endregion

		#region Get current culture name
		/// <summary>
		/// Get the current UI culture's name (e.g. "en-US").
		/// </summary>
		/// <remarks>The InvariantCulture is a valid CultureInfo; its name is returned as an empty string.</remarks>
		public static string CurrentCultureName
		{
			get
			{
				return GetCurrentCultureName(CultureType.UICulture);
			}
		}

		/// <summary>
		/// Get the current report culture's name (e.g. "en-US").
		/// </summary>
		public static string CurrentReportCultureName
		{
			get
			{
				return GetCurrentCultureName(CultureType.ReportCulture);
			}
		}

		/// <summary>
		/// Gets the current national annex culture name (e.g. "en-US").
		/// </summary>
		public static string CurrentNationalAnnexName
		{
			get
			{
				return GetCurrentCultureName(CultureType.NationalAnnex);
			}
		}

		/// <summary>
		/// Gets the current culture name.
		/// </summary>
		/// <param name="cultureType">Culture type.</param>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static string GetCurrentCultureName(CultureType cultureType)
		{
			CultureInfo culture_info = GetCurrentCulture(cultureType);

			string name = string.Empty;

			bool condition =
				culture_info != null &&
				!string.IsNullOrEmpty(culture_info.Name);

			if (condition)
			{
				name = culture_info.Name;
			}
			return name;
		}
		#endregion

		#region Get Localized file name, file name given
		/// <summary>
		/// Gets the localized name of a file.
		/// </summary>
		/// <param name="folderName">Folder name.</param>
		/// <param name="fileName">File name.</param>
		/// <param name="cultureType">Culture type.</param>
		/// <returns>The localized file name.</returns>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static string GetLocalizedFileName(string folderName, string fileName, CultureType cultureType)
		{
			string[] all_parts;

			string language_name;
			string potential_name;

			string extension;

			if (folderName == null || !Directory.Exists(folderName))
				return string.Empty;

			potential_name = Path.Combine(folderName, fileName);

			string culture_name = GetCurrentCultureName(cultureType);

			// The invariant culture has an empty name, so only the unlocalized file is tried.
			if (string.IsNullOrEmpty(culture_name))
				return File.Exists(potential_name) ? potential_name : string.Empty;

			language_name = Path.GetFileNameWithoutExtension(fileName);

			extension = Path.GetExtension(fileName);

			// Example: folder "Docs", file "Help.pdf", culture "de-DE" gives
			// "Docs\Help.de-DE.pdf". Next comes "Docs\Help.de.pdf", then "Docs\Help.pdf".
			potential_name = Path.Combine(folderName, Path.ChangeExtension(language_name, culture_name + extension));
			if (File.Exists(potential_name))
				return potential_name;

			all_parts = culture_name.Split(CultureSeparator);

			// Split always returns at least one element, so the language-only name is always
			// tried.
			if (all_parts.Length > 0)
			{
				potential_name = Path.Combine(folderName, Path.ChangeExtension(language_name, all_parts[0] + extension));
				if (File.Exists(potential_name))
					return potential_name;
			}

			potential_name = Path.Combine(folderName, fileName);

			// An empty string, not null, means no file was found.
			return File.Exists(potential_name) ? potential_name : string.Empty;
		}
		#endregion

		#region Get Localized resource name
		/// <summary>
		/// Gets the localized name of an application resource.
		/// </summary>
		/// <param name="resourceName">Relative resource name.</param>
		/// <param name="cultureType">Culture type.</param>
		/// <returns>The localized resource name, or an empty string if no resource exists.</returns>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static string GetLocalizedResourceName(string resourceName, CultureType cultureType)
		{
			string culture_name = GetCurrentCultureName(cultureType);

			if (string.IsNullOrEmpty(culture_name))
				return ResourceExists(resourceName) ? resourceName : string.Empty;

			string directory_name = Path.GetDirectoryName(resourceName);
			string name = Path.GetFileNameWithoutExtension(resourceName);
			string extension = Path.GetExtension(resourceName);

			// Same lookup order as for files, for example "Images\logo.png" with "fr-FR" tries
			// "Images\logo.fr-FR.png", then "Images\logo.fr.png", then the name as given.
			string potential_name = Path.Combine(directory_name, Path.ChangeExtension(name, culture_name + extension));
			if (ResourceExists(potential_name))
				return potential_name;

			string[] all_parts = culture_name.Split(CultureSeparator);

			if (all_parts.Length > 0)
			{
				potential_name = Path.Combine(directory_name, Path.ChangeExtension(name, all_parts[0] + extension));
				if (ResourceExists(potential_name))
					return potential_name;
			}

			return ResourceExists(resourceName) ? resourceName : string.Empty;
		}
		#endregion

		#region Helpers
		/// <summary>
		/// Returns the culture itself when it is a supported national annex, otherwise a default annex.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private static CultureInfo GetNationalAnnexCulture(CultureInfo culture)
		{
			// A null culture gets the default annex instead of an exception.
			if (culture == null)
				return CultureInfo.GetCultureInfo(OCJMNCOPBLKPCMPFDOHJFJFPLCDKOMNBKDGK.BEEIBCCMONLOHDHGOJDAKHLPFIJHGBBNCIOG.FFOHOPFCEFIGBDCBAJLKKNMGIHLKBOFMLEFI(9898));

			string name = culture.Name;

			if (name != null)
			{
				if (nationalAnnexNames == null)
				{
					HashSet<string> names = new HashSet<string>();

					// Built once on first use. Ids 9912 to 10094 in steps of 14 give 14 annex
					// names.
					for (int id = 9912; id <= 10094; id += 14)
					{
						names.Add(OCJMNCOPBLKPCMPFDOHJFJFPLCDKOMNBKDGK.BEEIBCCMONLOHDHGOJDAKHLPFIJHGBBNCIOG.FFOHOPFCEFIGBDCBAJLKKNMGIHLKBOFMLEFI(id));
					}

					nationalAnnexNames = names;
				}

				// Matched on the full culture name, so a neutral culture or another region of the
				// same language gets the default annex.
				if (nationalAnnexNames.Contains(name))
					return culture;
			}

			return CultureInfo.GetCultureInfo(OCJMNCOPBLKPCMPFDOHJFJFPLCDKOMNBKDGK.BEEIBCCMONLOHDHGOJDAKHLPFIJHGBBNCIOG.FFOHOPFCEFIGBDCBAJLKKNMGIHLKBOFMLEFI(10108));
		}

		/// <summary>
		/// Checks whether an application resource exists.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private static bool ResourceExists(string resourceName)
		{
			Uri uri = new Uri(resourceName, UriKind.Relative);
			try
			{
				// Existence is tested by opening the resource. These three exceptions mean not
				// found; any other exception reaches the caller.
				StreamResourceInfo info = Application.GetResourceStream(uri);
				return true;
			}
			catch (ArgumentNullException)
			{
				return false;
			}
			catch (ArgumentException)
			{
				return false;
			}
			catch (IOException)
			{
				return false;
			}
		}

		/// <summary>
		/// Reads the stored culture of the given type from the user registry.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private static CultureInfo ReadCultureFromRegistry(CultureType cultureType)
		{
			try
			{
				using (RegistryKey key = Registry.CurrentUser.OpenSubKey(CultureRegKey))
				{
					if (key == null)
						return null;

					string value_name = GetRegistryValueName(cultureType);

					// GetValueKind throws when the value is missing. The catch below turns that
					// into null.
					if (key.GetValueKind(value_name) != RegistryValueKind.String)
						return null;

					string name = key.GetValue(value_name, null) as string;

					if (string.IsNullOrEmpty(name))
						return null;

					// CreateSpecificCulture turns a neutral name such as "de" into a specific
					// culture, and throws on an unknown name, which is caught below.
					return CultureInfo.CreateSpecificCulture(name);
				}
			}
			catch (Exception)
			{
				return null;
			}
		}

		/// <summary>
		/// Stores the culture of the given type in the user registry.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private static bool WriteCultureToRegistry(CultureInfo culture, CultureType cultureType)
		{
			try
			{
				using (RegistryKey key = Registry.CurrentUser.OpenSubKey(CultureRegKey, true))
				{
					string value_name = GetRegistryValueName(cultureType);

					if (key != null)
					{
						key.SetValue(value_name, culture.Name, RegistryValueKind.String);
					}
					else
					{
						using (RegistryKey new_key = Registry.CurrentUser.CreateSubKey(CultureRegKey))
						{
							// CreateSubKey may return null. Writing to the hive root instead of
							// the application key is refused.
							if (new_key == null || new_key == Registry.CurrentUser)
								return false;

							new_key.SetValue(value_name, culture.Name, RegistryValueKind.String);
						}
					}

					return true;
				}
			}
			catch (Exception)
			{
				return false;
			}
		}

		/// <summary>
		/// Gets the registry value name for a culture type.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private static string GetRegistryValueName(CultureType cultureType)
		{
			switch (cultureType)
			{
				case CultureType.UICulture:
					return UICultureRegValue;
				case CultureType.ReportCulture:
					return ReportCultureRegValue;
				case CultureType.NationalAnnex:
					return NationalAnnexRegValue;
				default:
					return string.Empty;
			}
		}
		#endregion

		#region Registry key
		/// <summary>
		/// Gets the registry key under which the cultures are stored.
		/// </summary>
		public static string CultureRegKey
		{
			get
			{
				// Path is root, separator, company subfolder, separator, application subfolder. It
				// is rebuilt on each access, so it follows changes in Workspace.
				StringBuilder builder = new StringBuilder(registryRoot);
				builder.Append(registryKeySeparator);
				builder.Append(Workspace.CompanySubfolder);
				builder.Append(registryKeySeparator);
				builder.Append(Workspace.GetApplicationSubfolder());
				return builder.ToString();
			}
		}
		#endregion

		#region Resources
		/// <summary>
		/// Gets the resource set of the next culture of the given type.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static ResourceSet GetLocalizedResourcesSet(ResourceManager resourceManager, CultureType cultureType)
		{
			// Uses the next culture, so resources for a pending change can be loaded before it is
			// stored.
			return GetLocalizedResourcesSet(resourceManager, GetNextCulture(cultureType));
		}

		/// <summary>
		/// Gets the resource set of a culture, falling back to the invariant resources.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static ResourceSet GetLocalizedResourcesSet(ResourceManager resourceManager, CultureInfo cultureInfo)
		{
			ResourceSet resource_set = resourceManager.GetResourceSet(cultureInfo, true, true);

			if (resource_set == null)
			{
				// An empty name is the invariant culture, that is, the neutral resources.
				resource_set = resourceManager.GetResourceSet(new CultureInfo(""), true, true);
			}

			return resource_set;
		}

		/// <summary>
		/// Notifies the listeners of the current culture again.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static void RefreshCulture(CultureType cultureType)
		{
			CultureInfo current_culture = GetCurrentCulture(cultureType);

			// Old and new cultures are the same, so listeners reload for the current culture
			// without anything being stored.
			CultureChangingEventArgs ccea = new CultureChangingEventArgs(current_culture, current_culture, cultureType);

			// A local copy, so a handler removed by another thread after the null check cannot
			// cause a null call.
			EventHandler<CultureChangingEventArgs> handler = cultureChanging;
			if (handler != null)
			{
				handler.Invoke(null, ccea);
			}
		}
		#endregion

		#region Number conversion
		/// <summary>
		/// Converts a value to a number string in the given format.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static string DoubleObjectToString(object toConvert, NumberFormatInfo outputFormat)
		{
			// Round trip through double, so the text comes out in outputFormat whichever separator
			// the input used.
			return StringObjectToDouble(toConvert, outputFormat).ToString(outputFormat);
		}

		/// <summary>
		/// Converts a value to a double, accepting either decimal separator.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static double StringObjectToDouble(object toConvert, NumberFormatInfo outputFormat)
		{
			string text = toConvert.ToString();

			// Each of the two looked-up strings is replaced by the output decimal separator before
			// parsing, so input using either one parses the same.
			text = text.Replace(OCJMNCOPBLKPCMPFDOHJFJFPLCDKOMNBKDGK.BEEIBCCMONLOHDHGOJDAKHLPFIJHGBBNCIOG.FFOHOPFCEFIGBDCBAJLKKNMGIHLKBOFMLEFI(10122), outputFormat.NumberDecimalSeparator);
			text = text.Replace(OCJMNCOPBLKPCMPFDOHJFJFPLCDKOMNBKDGK.BEEIBCCMONLOHDHGOJDAKHLPFIJHGBBNCIOG.FFOHOPFCEFIGBDCBAJLKKNMGIHLKBOFMLEFI(10128), outputFormat.NumberDecimalSeparator);

			// NumberStyles.Any also allows group separators, currency symbols and exponents. Text
			// that still does not parse throws FormatException. A null toConvert throws before
			// this point.
			return double.Parse(text, NumberStyles.Any, outputFormat);
		}
		#endregion
	}
}
