using System;
using System.Collections.Generic;
using System.Xml;
using System.Xml.Linq;
using System.Windows;
using System.IO;
using BraveRex.Properties;

namespace BraveRex.Reporting
{
    public class HTMLParser
    {
        #region Приватные поля
        #region Типы данных
        ///<summary>Событие обработки элемента</summary>
        public event Action<HTMLElement> ElementCame;
        #endregion

        #region Поля
        ///<summary>Путь к распарсиваемому HTML файлу</summary>
        private String pathToHTML;

        ///<summary>Стек замен динамических блоков</summary>
        private Stack<StringReplacer> replacerStack;

        ///<summary>Объект локализации отчётов</summary>
        private ReportLocalizator localizator = new ReportLocalizator();
        #endregion
        #endregion

        #region Открытые поля
        #region Типы данных
        #endregion

        #region Поля
        ///<summary>Кэш результатов замен элементов</summary>
        public static MultiMap<Int32, String> ReplacementCash = new MultiMap<Int32, String>();
        #endregion

        #region Свойства
        ///<summary>Путь к обрабатываемому файлу</summary>
        public String PathToHTML
        {
            get
            {
                return pathToHTML;
            }
        }
        #endregion
        #endregion

        #region Конструкторы
        /// <summary>
        /// Конструктор класса. Создает и объявляет экземпляр класс HTMLparser
        /// </summary>
        /// <param name="pathToHTML">Путь к распарсиваемому HTML файлу</param>
        /// <param name="callbackFunction">
        /// Делегат, на который подписана подписан вызов функции обработки элемента
        /// </param>
        /// <param name="strRepl">Заменитель</param>
        public HTMLParser(string pathToHTML, Action<HTMLElement> callbackFunction, StringReplacer strRepl)
        {
            // The cache is static and shared by all parsers. Creating any parser empties it,
            // including one whose parse is still running.
            ReplacementCash.Clear();
            this.pathToHTML = pathToHTML;
            ElementCame += callbackFunction;
            replacerStack = new Stack<StringReplacer>();
            replacerStack.Clear();
            replacerStack.Push(strRepl);
        }

        /// <summary>
        /// Конструктор класса HTMLParser загружающий отчёты из локализированных файлов.
        /// </summary>
        /// <param name="callbackFunction">
        /// Делегат, на который подписана подписан вызов функции обработки элемента
        /// </param>
        /// <param name="strRepl">Заменитель</param>
        /// <param name="localizator">Менеджер локализации отчётов</param>
        public HTMLParser(Action<HTMLElement> callbackFunction, 
                          StringReplacer strRepl, ReportLocalizator localizator)
        {
            ReplacementCash.Clear();
            this.ElementCame += callbackFunction;
            this.replacerStack = new Stack<StringReplacer>();
            replacerStack.Clear();
            replacerStack.Push(strRepl);
            this.localizator = localizator;
        }
        #endregion

        #region Открытые методы
        /// <summary>
        /// Основной метод класса HTMLparser. Осуществляет анализ задокументной структуры
        /// HTML файла загруженного в объект класса HTMLparser, проводит замену блоков и
        /// вызывает функции обработки элементов для каждого элемента найденного в задокументной структуре
        /// </summary>
        public void Parse()
        {
            XDocument xDoc;
            // The localizator built by the first constructor is the one used here unless another
            // is passed in. Which source is read depends only on its UseLocalizationFiles flag.
            if (localizator.UseLocalizationFiles)
                xDoc = HTMLToXDocument(localizator);
            else
                xDoc = HTMLToXDocument(pathToHTML);
            ParseXDocument(xDoc);
        }

        /// <summary>
        /// Метод, преобразующий HTML файл в объект класса XDocument.
        /// Если происходит ошибка, то возвращает null
        /// </summary>
        /// <param name="pathFromFile">
        /// Путь к HTML файлу, котоый необходимо преобразовать в объект класса XDocument
        /// </param>
        /// <returns>Объект класса XDocument</returns>
        public static XDocument HTMLToXDocument(String pathFromFile)
        {
            XDocument doc = null;
            try
            {
                using (TextReader reader = new StreamReader(pathFromFile))
                {
                    doc = reader.AsXDocumentFromHtml();
                    reader.Close();
                    return doc;
                }
            }
            catch (Exception ex)
            {
                // The load methods return null after showing and logging an error. ParseXDocument
                // then fails on the null document and shows a second message.
                string errMessage = Resources.Error + ex.Message;
                MessageBox.Show(errMessage, Resources.Error, MessageBoxButton.OK);
                LogWriter.WriteLine(ex.Message, true);
            }
            return doc;
        }

        /// <summary>
        /// Метод, формирующий содержимое отчёта и преобразующий его в объект класса XDocument.
        /// Если происходит ошибка, то возвращает null
        /// </summary>
        /// <param name="localizator">Менеджер локализации отчётов</param>
        /// <returns>Объект класса XDocument</returns>
        public static XDocument HTMLToXDocument(ReportLocalizator localizator)
        {
            // The report content has to be built before it is read. Otherwise ReportContent does
            // not hold the current report.
            localizator.BuildReport();
            XDocument doc = null;
            try
            {
                using (TextReader reader = new StringReader(localizator.ReportContent))
                {
                    doc = reader.AsXDocumentFromHtml();
                    return doc;
                }
            }
            catch (Exception ex)
            {
                string errMessage = Resources.Error + ex.Message;
                MessageBox.Show(errMessage, Resources.Error, MessageBoxButton.OK);
                LogWriter.WriteLine(ex.Message, true);
            }
            return doc;
        }
        
        /// <summary>
        /// Метод, осуществляющий анализ задокументной структуры и 
        /// вызывающий функции обработки элементов для каждого найденного элемента
        /// </summary>
        /// <param name="xDoc">
        /// Объект задокументной структуры HTML файла
        /// </param>
        public void ParseXDocument(XDocument xDoc)
        {
            string erMessageStr;

            try
            {
                //Для каждого элемента в задокументной структуре
                foreach (var elem in xDoc.Elements())
                {
                    //Если стек замен не пуст, парсим элемент с заменой динамических блоков...
                    if (replacerStack.Count != 0)
                    {
                        ParseXElement(elem);
                    }
                    else
                    {
                        //...иначе обрабатываем элемент без замен
                        ParseXElementDynBlock(elem);
                    }
                }
            }
            catch (Exception ex)
            {
                erMessageStr = Resources.Error + ex.Message;
                MessageBox.Show(erMessageStr, Resources.Error, MessageBoxButton.OK);
            }
            
        } // метод ParseXDocument

        #region Несистематизированные методы

        /// <summary>
        /// Метод обхода элемента без замены динамических блоков: сообщает о начале элемента,
        /// обходит дочерние узлы и сообщает о конце элемента
        /// </summary>
        /// <param name="elem">Текущий элемент задокументной структуры</param>
        private void ParseXElementDynBlock(XElement elem)
        {
            String tagName;
            HTMLElement element;
            if (elem == null)
                return;

            // GetTagName announces the element's start before its children are visited. The end is
            // announced after them, so the builder always gets a start, then the children, then
            // the end.
            tagName = GetTagName(elem);

            if (elem.HasElements)
            {
                foreach (var child in elem.Elements())
                {
                    ParseXElementDynBlock(child);
                }
            }

            // An element created with false marks its end. Starts are created by GetTagName with
            // the one-argument constructor.
            element = new HTMLElement(tagName, false);

            //Если событие обработки элемента определено, то вызываем его
            if (ElementCame != null)
                ElementCame.Invoke(element);
        }

        /// <summary>
        /// Метод, осуществляющий анализ элемента задокументной структуры. Блоки DIV,
        /// ассоциированные с динамическими заменными блоками, повторяются для каждого
        /// вложенного блока текущего заменителя.
        /// </summary>
        /// <param name="elem">Текущий элемент задокументной структуры</param>
        private void ParseXElement(XElement elem)
        {
            String tagName;
            string attrName;
            string blockName;
            string blockType;
            StringReplacer replacer;
            int count;
            int index;
            HTMLElement element;

            if (elem == null)
                return;

            tagName = elem.Name.ToString();

            #region Обычный элемент: рекурсивный обход дочерних узлов
            // Only DIV elements are checked for dynamic blocks. The template is read with its names
            // folded to lower case, so names are compared without regard to case.
            if (tagName.ToUpperInvariant() != "DIV")
            {
                tagName = GetTagName(elem);

                if (elem.HasElements)
                {
                    foreach (XElement child in elem.Elements())
                    {
                        ParseXElement(child);
                    }
                }

                element = new HTMLElement(tagName, false);
                if (ElementCame != null)
                    ElementCame.Invoke(element);
                return;
            }
            #endregion

            #region Обработка списка аттрибутов динамического блока
            // A DIV without BLOCKNAME looks up the empty name. A DIV without BLOCKTYPE is handled
            // as a plain dynamic block, with no header pass and a replacer pushed per entry.
            blockName = string.Empty;
            blockType = string.Empty;
            if (elem.HasAttributes)
            {
                foreach (XAttribute attr in elem.Attributes())
                {
                    attrName = attr.Name.ToString();

                    if (attrName.ToUpperInvariant() == "BLOCKNAME")
                        blockName = attr.Value;
                    else if (attrName.ToUpperInvariant() == "BLOCKTYPE")
                        blockType = attr.Value;
                }
            }
            #endregion

            // Block names are looked up in the replacer on top of the stack, that is, in the
            // innermost enclosing dynamic block. When no block matches, the DIV and all its
            // children are skipped, and no start or end is announced for them.
            replacer = replacerStack.Peek().GetDynamicBlockByName(blockName);
            if (replacer == null)
                return;

            count = replacer.GetDynamicBlockCount();
            // A QDSQUERY attribute is added only when the block count is 0 or more and the element
            // has none yet, so the loop below can always set its value. With a negative count the
            // loop body never runs, so the missing attribute is never read.
            if (count > -1 && elem.Attribute("QDSQUERY") == null)
                elem.Add(new XAttribute("QDSQUERY", string.Format("{0}", 0)));

            // A HEADER block is emitted one extra time. With a count of 3 the loop runs 4 times
            // and writes QDSQUERY values -1, 0, 1 and 2, so the header pass comes first as -1.
            if (blockType == "HEADER")
                count++;

            #region Повторение блока для каждого вложенного заменителя
            for (index = 0; index < count; index++)
            {
                // The element's own attribute is overwritten on each pass before GetTagName reads
                // it, so each start announcement carries that pass's index. After the loop the
                // element keeps the last value.
                elem.Attribute("QDSQUERY").SetValue(
                    string.Format("{0}", blockType == "HEADER" ? index - 1 : index));

                tagName = GetTagName(elem);

                if (blockType != "STATIC")
                {
                    // The child replacer for this pass goes on top of the stack (the header pass,
                    // which has none, repeats the enclosing one), so nested DIV blocks look up
                    // their names in it. It is popped after the children, which
                    // keeps the stack depth equal to the nesting of dynamic blocks.
                    replacerStack.Push(replacer.GetDynamicBlockByNum(
                        blockType == "HEADER" ? index - 1 : index) ?? replacerStack.Peek());
                    if (elem.HasElements)
                    {
                        foreach (XElement child in elem.Elements())
                        {
                            ParseXElement(child);
                        }
                    }
                    replacerStack.Pop();
                }
                else if (elem.HasElements)
                {
                    foreach (XElement child in elem.Elements())
                    {
                        ParseXElementDynBlock(child);
                    }
                }

                element = new HTMLElement(tagName, false);
                if (ElementCame != null)
                    ElementCame.Invoke(element);
            }
            #endregion
        } // метод ParseXElement
        #endregion

        #endregion

        #region Закрытые методы
        #region Несистематизированные методы

        /// <summary>
        /// Сообщает о начале элемента вместе с его атрибутами и возвращает имя тега
        /// </summary>
        /// <param name="cXElement">Текущий элемент задокументной структуры</param>
        /// <returns>Имя тега</returns>
        private String GetTagName(XElement cXElement)
        {
            // Decodes the names XExtensions had to encode, such as "#text".
            string tagName = XmlConvert.DecodeName(cXElement.Name.ToString());

            HTMLElement element = new HTMLElement(tagName);

            if (cXElement.HasAttributes)
            {
                foreach (XAttribute attr in cXElement.Attributes())
                {
                    element.AddAttribute(attr.Name.ToString(), attr.Value);
                }
            }

            // Subscribers run synchronously inside the walk. An exception thrown by a handler ends
            // the whole parse in ParseXDocument.
            if (ElementCame != null)
                ElementCame.Invoke(element);

            return tagName;
        }
        #endregion
        #endregion
    } // класс HTMLParser
} // пространство имен BraveRex.Reporting
