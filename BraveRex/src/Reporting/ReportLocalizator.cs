namespace BraveRex.Reporting
{
	using System;
	using System.IO;
	using System.Text.RegularExpressions;

	/// <summary>
	/// Интерфейс для работы с локализованными отчетами.
	/// </summary>
	public class ReportLocalizator
	{
		/// <summary>
		/// Язык локализации отчета
		/// </summary>
		string LanguageName { get; set; }

		/// <summary>
		/// Имя файла отчета. Возможно задание пути к файлу, с каталогом.
		/// </summary>
		public string ReportFileName { get; set; }

		/// <summary>
		/// Имя файла локализации. Возможно задание пути к файлу, с каталогом.
		/// </summary>
		public string LocalizationFileName { get; set; }

		/// <summary>
		/// Исходный контент отчета
		/// </summary>
		public string ReportContent { get; private set; }

		/// <summary>
		/// Признак использования файлов локализации
		/// </summary>
		public bool UseLocalizationFiles { get; private set; }

		/// <summary>
		/// Конструктор.
		/// </summary>
		public ReportLocalizator()
		{
			UseLocalizationFiles = false;
		}

		/// <summary>
		/// Конструктор.
		/// </summary>
		/// <param name="reportFileName">Имя файла отчета.</param>
		public ReportLocalizator(string reportFileName)
		{
			UseLocalizationFiles = false;

			BuildReportLocalizator(reportFileName);
		}

		/// <summary>
		/// Конструктор.
		/// </summary>
		/// <param name="reportFileName">Имя файла отчета.</param>
		/// <param name="localizationFileName">Имя файла локализации.</param>
		public ReportLocalizator(string reportFileName, string localizationFileName)
		{
			UseLocalizationFiles = true;

			// Unnamed groups are numbered before named ones, so group 3 is the inner language
			// alternative, such as ".english". The leading dot matches any character.
			var localizationFileInfo = Regex.Match(localizationFileName, @"(?<first>((Rep_\w+)))(?<second>(.english|.русский))");

			LanguageName = localizationFileInfo.Groups[3].Value;

			ReportFileName = reportFileName;

			LocalizationFileName = localizationFileName;
		}

		/// <summary>
		/// Сформировать (настроить) данные для локализации отчета.
		/// </summary>
		/// <param name="reportFileName">Имя файла отчета или имя файла локализации.</param>
		void BuildReportLocalizator(string reportFileName)
		{
			// A name carrying a language suffix is treated as a localization file. Any other name
			// is treated as the report itself.
			var localizationFileInfo = Regex.Match(reportFileName, @"(?<first>((Rep_\w+)))(?<second>(.english|.русский))");

			if (!localizationFileInfo.Success)
			{
				LanguageName = "ru";

				ReportFileName = reportFileName;

				var reportFileInfo = Regex.Match(reportFileName, @"(\s*(?<localization>(_Lng)?),(?<name>(Rep_\w+)))");

				LocalizationFileName = Path.ChangeExtension(reportFileName, ".lng");

				// Localization is turned on only when the derived .lng file exists on disk.
				UseLocalizationFiles = File.Exists(LocalizationFileName);
			}
			else
			{
				LanguageName = localizationFileInfo.Groups[3].Value;

				ReportFileName = reportFileName.Substring(0, localizationFileInfo.Groups["second"].Index) + ".rep";

				LocalizationFileName = reportFileName;

				UseLocalizationFiles = true;
			}
		}

		/// <summary>
		/// Сформировать локализованный отчет.
		/// </summary>
		public void BuildReport()
		{
			LoadReportTemplate();

			// Fragments are inlined before translation so that [key] markers inside the fragments
			// are translated as well.
			SubstituteLocalizationParameters();

			if (UseLocalizationFiles)
			{
				LoadReportLocalization();
			}
		}

		/// <summary>
		/// Загрузка шаблона отчета.
		/// </summary>
		void LoadReportTemplate()
		{
			using (var sourceFile = new FileStream(ReportFileName, FileMode.Open, FileAccess.Read))
			{
				using (var reader = new StreamReader(sourceFile))
				{
					ReportContent = reader.ReadToEnd();
				}
			}
		}

		/// <summary>
		/// Подставить в отчет содержимое подключаемых шаблонов.
		/// </summary>
		void SubstituteLocalizationParameters()
		{
			MatchCollection parameters = Regex.Matches(ReportContent, @"{(?<value>\w+)}");

			foreach (Match match in parameters)
			{
				Match matchSubst = Regex.Match(match.Groups[1].Value, @"(?<value>\w+)");

				// For example, {parts/Header} next to C:\Reports\Rep_A.rep resolves to
				// C:\Reports\parts\Header.tpl. A marker with no matching file stays in the content
				// unchanged.
				string templateFileName = Path.Combine(Path.GetDirectoryName(ReportFileName), matchSubst.Groups[1].Value.Replace('/', '\\') + ".tpl");

				if (File.Exists(templateFileName))
				{
					using (var sourceFile = new FileStream(templateFileName, FileMode.Open, FileAccess.Read))
					{
						using (var reader = new StreamReader(sourceFile))
						{
							string value = reader.ReadToEnd();

							// The fragment text is used as a regex replacement string, so each "$"
							// is doubled to keep it literal instead of a group reference. Every
							// occurrence of the same {name} is replaced in one pass.
							ReportContent = Regex.Replace(ReportContent, @"{" + matchSubst.Groups[1].Value + "}", value.Replace("$", "$$"));
						}
					}
				}
			}
		}

		/// <summary>
		/// Загружает и сопоставляет файл локализации и шаблона.
		/// </summary>
		void LoadReportLocalization()
		{
			string localizationStrings = null;

			using (FileStream sourceFile = new FileStream(this.LocalizationFileName, FileMode.Open, FileAccess.Read))
			{
				using (StreamReader reader = new StreamReader(sourceFile))
				{
					localizationStrings = reader.ReadToEnd();
				}
			}

			// Lines are split on the platform newline, and empty lines are skipped.
			string[] localizatedStrings = localizationStrings.Split(new string[] { System.Environment.NewLine }, StringSplitOptions.RemoveEmptyEntries);

			foreach (string locString in localizatedStrings)
			{
				string[] strings = locString.Split(new char[] { '=' });

				// The key is the text before the first '=' and the translation is the text up to
				// the second '='. Each [key] is replaced literally, and the lines are applied in
				// file order.
				this.ReportContent = this.ReportContent.Replace("[" + strings[0] + "]", strings[1]);
			}
		}

		/// <summary>
		/// Получить шаблон отчета по режиму работы (используется при поиске шаблона для печати)
		/// или получить имя файла локализации для текущего контекста (по-умолчанию).
		/// Если ни один файл не был найден, то возвращает пустую строку.
		/// </summary>
		/// <param name="folderName">Поиск в данном каталоге.
		/// Если не задано или каталог не существует, то возвращается пустая строка.</param>
		/// <param name="fileName">Имя файла, для которого выполняется поиск по заданному каталогу.</param>
		/// <param name="cultureType">Тип текущего языка / региональных настроек.</param>
		/// <returns>Полный путь к файлу локализации для текущего контекста.</returns>
		public static string GetReportTemplateNameOrLocalizationFile(string folderName, string fileName, CultureType cultureType)
		{
			string foundLocalizedFileName = string.Empty;

			if ((null != folderName) && Directory.Exists(folderName))
			{
				string tmpFileName = Path.Combine(folderName, fileName);

				string cultureName = Culture.GetCurrentCultureName(cultureType);

				// With an empty culture name, only the plain file name is checked.
				if (!string.IsNullOrEmpty(cultureName))
				{
					string nameWithoutExtension = Path.GetFileNameWithoutExtension(fileName);

					string extension = Path.GetExtension(fileName);

					// The search tries, in order: the name with the full culture, then with the
					// language part only, then that language with .lng, and finally the plain
					// name. For example, Rep_A.rep with "en-US" gives Rep_A.en-US.rep,
					// Rep_A.en.rep, Rep_A.en.lng, and then Rep_A.rep.
					tmpFileName = Path.Combine(folderName, Path.ChangeExtension(nameWithoutExtension, cultureName + extension));

					if (!File.Exists(tmpFileName))
					{
						string[] cultureNameSubstrings = cultureName.Split(Culture.CultureSeparator);

						if (cultureNameSubstrings.Length > 0)
						{
							tmpFileName = Path.Combine(folderName, Path.ChangeExtension(nameWithoutExtension, cultureNameSubstrings[0] + extension));

							if (!File.Exists(tmpFileName))
							{
								tmpFileName = Path.Combine(folderName, Path.ChangeExtension(nameWithoutExtension, cultureNameSubstrings[0] + ".lng"));

								if (!File.Exists(tmpFileName))
								{
									tmpFileName = Path.Combine(folderName, fileName);
								}
							}
						}
						else
						{
							tmpFileName = Path.Combine(folderName, fileName);
						}
					}
				}

				// An empty string, never null, signals that no file was found. The same result is
				// returned for a null or missing folder.
				foundLocalizedFileName = File.Exists(tmpFileName) ? tmpFileName : string.Empty;
			}

			return foundLocalizedFileName;
		}
	}
}
