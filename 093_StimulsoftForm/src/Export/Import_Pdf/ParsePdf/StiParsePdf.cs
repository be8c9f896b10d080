/*
 * Turns a PDF file into a StiPdfImportDocument of pages, fonts and form elements by reading the
 * file as text lines rather than through a PDF library. A single static method makes three passes
 * over shared local state. First it groups lines into objects between "obj" and "endobj" markers.
 * Then it scans each object's lines into a string-keyed property table, with numbered entries for
 * content-stream operators. Finally it walks the objects again to build pages, register AcroForm
 * fonts and hand each annotation to the matching element parser, which receives the document as
 * built so far.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.IO;
using Stimulsoft.Form.Export.Import_Pdf.Button;
using Stimulsoft.Form.Export.Import_Pdf.CheckBox;
using Stimulsoft.Form.Export.Import_Pdf.Digital_Signature;
using Stimulsoft.Form.Export.Import_Pdf.DropDownBox;
using Stimulsoft.Form.Export.Import_Pdf.Elements;
using Stimulsoft.Form.Export.Import_Pdf.Fonts;
using Stimulsoft.Form.Export.Import_Pdf.Image;
using Stimulsoft.Form.Export.Import_Pdf.ImportUtils;
using Stimulsoft.Form.Export.Import_Pdf.ListBox;
using Stimulsoft.Form.Export.Import_Pdf.MultipleSelection;
using Stimulsoft.Form.Export.Import_Pdf.NumberBox;
using Stimulsoft.Form.Export.Import_Pdf.SingleSelection;
using Stimulsoft.Form.Export.Import_Pdf.TextBox;

namespace Stimulsoft.Form.Export.Import_Pdf.ParsePdf
{
    /// <summary>
    /// Holds only the static entry point; it keeps no state between calls.
    /// </summary>
    public class StiParsePdf
    {
        /// <summary>
        /// Reads the file at path twice and returns a new document. Nothing here catches
        /// exceptions, so I/O errors and failures from int, decimal or double parsing reach the
        /// caller.
        /// </summary>
        public static StiPdfImportDocument PdfParser(string path)
        {
            StiPdfImportDocument doc = new StiPdfImportDocument();

            // Holds objects in file order and can also hold null entries. Each new object start
            // stores whatever currentObj held, including null after an object was closed, and
            // every later loop skips those nulls.
            List<StiPdfImportObject> objects = new List<StiPdfImportObject>();

            //Чтение файла в массив строк
            byte[] file = File.ReadAllBytes(path);
            // lines is the file decoded as text and split at line breaks, and all structural
            // parsing uses it. file keeps the undecoded bytes, which only the image parser
            // receives.
            string[] lines = File.ReadAllLines(path);

            // Starts as an object with no ID, so lines before the first "obj" line, such as the
            // header, still have an object to join. It is stored when the first object starts.
            StiPdfImportObject currentObj = new StiPdfImportObject();
            // True between a "stream" line and an "endstream" line. Stream data is then appended
            // unexamined, so a data line ending in "obj" or "endobj" cannot open or close an
            // object.
            bool useFile = false;

            //Разбиение документа на объекты
            foreach (string line in lines)
            {
                if (useFile)
                {
                    currentObj.StringLines.Add(line);
                }

                else if (line.Length > 3 && line.LastIndexOf("endobj") != line.Length - 6 && line.LastIndexOf("obj") == line.Length - 3)
                {
                    // A line ending in "obj" but not "endobj", such as "5 0 obj", opens a new
                    // object. Whatever was current, an object or null, is stored first.
                    objects.Add(currentObj);
                    currentObj = new StiPdfImportObject();
                    // The ID is the text before the first space, so "5 0 obj" gives 5. A line with
                    // no space makes IndexOf return -1, and Substring then throws.
                    currentObj.ID = int.Parse(line.Substring(0, line.IndexOf(" ")));
                    currentObj.StringLines.Add(line);
                }

                else if (line.Length > 6 && line.LastIndexOf("endobj") == line.Length - 6)
                {
                    // Closes the object with its endobj line included and sets currentObj to null.
                    // Only lines longer than six characters match here. A bare "endobj" line falls
                    // to the last branch and is appended instead, and that object is stored when
                    // the next object starts.
                    currentObj.StringLines.Add(line);
                    objects.Add(currentObj);
                    currentObj = null;
                }

                else if (line.Length == 4 && line.LastIndexOf("xref") == line.Length - 4)
                {
                    // The cross-reference table becomes an object of its own with no ID set here,
                    // and it collects lines until "trailer".
                    objects.Add(currentObj);
                    currentObj = new StiPdfImportObject();
                    currentObj.StringLines.Add(line);
                }

                else if (line.Length == 7 && line.LastIndexOf("trailer") == line.Length - 7)
                {
                    // The trailer line closes that object. Later lines arrive while currentObj is
                    // null and are discarded.
                    currentObj.StringLines.Add(line);
                    objects.Add(currentObj);
                    currentObj = null;
                }
                //Убрать пустые
                else if (currentObj != null)
                {
                    // Any other line joins the open object; with no open object it is dropped.
                    currentObj.StringLines.Add(line);
                }

                // The flag changes only after the line has been stored. The "stream" line itself
                // therefore goes through the checks above, and the "endstream" line is still
                // appended as stream data.
                if (line == "stream")
                    useFile = true;
                else if (line == "endstream")
                    useFile = false;
            }

            //Парсинг объектов
            foreach (StiPdfImportObject obj1 in objects)
            {
                // Each counter numbers its own kind of entry from 0, in line order, and is reset
                // for every object. For example, the first and second "rg" lines of an object
                // become color0 and color1.
                int color = 0;
                int maincolor = 0;
                int transparency = 0;
                int ptransparency = 0;
                int rectangle = 0;
                int text = 0;
                int textrectangle = 0;
                int textposition = 0;
                int textgraficsstate = 0;
                int textt = 0;
                int pathconstructionm = 0;
                int pathconstructionl = 0;
                int pathpainting = 0;

                // Numbers the second and later /Type entries as type0, type1 and so on, because
                // the first /Type fills obj1.Type.
                int coordumn = 0;
                if (obj1 != null)
                {
                    // isimage turns on at an image subtype line, and isfile then covers that
                    // image's stream, so its binary lines skip every check below. Non-image
                    // streams, such as page contents, are scanned line by line.
                    bool isimage = false;
                    bool isfile = false;
                    foreach (string line in obj1.StringLines)
                    {
                        if (line == "/Subtype /Image")
                        {
                            isimage = true;
                        }
                        else if (isimage && line == "stream")
                        {
                            isfile = true;
                        }
                        else if (isimage && line == "endstream")
                        {
                            isfile = false;
                        }

                        // The branches are tried in order and the first match wins, so each line
                        // is counted under one name only. For example, "0 0 1 rg" is not a key
                        // line because it does not start with "/", and "10 20 100 30 re f" never
                        // reaches the color tests.
                        if (isfile == false && line.IndexOf("/") == 0 && line.LastIndexOf("gs") != line.Length - 2)
                        {
                            // The key runs from after the slash to the first space. For example,
                            // "/Type /Page" gives key "Type" and, once the value's leading slash
                            // is stripped below, value "Page". With no space, index becomes the
                            // last position, so "/AB" yields key "A" and an empty value.
                            int index = line.IndexOf(" ", 1);
                            if (index == -1)
                                index = line.Length - 1;

                            string key = line.Substring(1, index - 1);
                            string value = "";

                            if (index < line.Length - 1)
                                value = line.Substring(index + 1);

                            if (value.Length > 0 && value[0].ToString() == "/")
                                value = value.Substring(1);

                            // The first /Type names the object and decides its branch in the third
                            // pass, for example "Page", "Catalog" or "Annot".
                            if (key == "Type" && string.IsNullOrEmpty(obj1.Type))
                            {
                                obj1.Type = value;
                            }
                            else if (key == "Type" && !string.IsNullOrEmpty(obj1.Type))
                            {
                                obj1.Properties[string.Format("type{0}", coordumn)] = value;
                                coordumn++;
                            }
                            else if (key == "V" && value[value.Length - 1].ToString() == "R")
                            {
                                // A /V value ending in "R", such as "5 0 R", is stored under "V1"
                                // instead of "V". An empty /V value makes the index -1 in the test
                                // above and throws.
                                key = "V1";
                                obj1.Properties[key] = value;
                            }
                            else
                            {
                                obj1.Properties[key] = value;
                            }
                        }
                        //Транспарентность
                        else if (isfile == false && line.IndexOf("/") == 0 && line.LastIndexOf("gs") == line.Length - 2)
                        {
                            // Lines ending in "gs" are stored whole, minus the leading slash. The
                            // character four places from the end decides between pathTransparency
                            // and transparency numbering. The third pass pairs these by number
                            // with the mainColor and color entries.
                            string value = line;
                            if (value.Length > 0 && value[0].ToString() == "/")
                                value = value.Substring(1);
                            if (value.Length > 4 && value[value.Length - 4].ToString() == "P")
                            {
                                obj1.Properties[string.Format("pathTransparency{0}", ptransparency)] = value;
                                ptransparency++;
                            }
                            else
                            {
                                obj1.Properties[string.Format("transparency{0}", transparency)] = value;
                                transparency++;
                            }
                        }
                        //Цвет заливки прямоугольника
                        else if (isfile == false && line.Length >= 4 && line.LastIndexOf("re f") == line.Length - 4)
                        {
                            // Filled rectangles ("re f") are numbered as colorRectangle entries.
                            string value = line;
                            if (value.Length > 0 && value.ToString() != "2 J")
                            {
                                obj1.Properties[string.Format("colorRectangle{0}", rectangle)] = value;
                                rectangle++;
                            }
                        }
                        //Обрезка текстового прямоуголька
                        else if (isfile == false && line.Length >= 6 && line.LastIndexOf("re W n") == line.Length - 6)
                        {
                            // Clipping rectangles ("re W n") are numbered as textRectangle
                            // entries.
                            string value = line;
                            obj1.Properties[string.Format("textRectangle{0}", textrectangle)] = value;
                            textrectangle++;
                        }
                        //Положение текста
                        else if (isfile == false && line.LastIndexOf("Td") == line.Length - 2)
                        {
                            string value = line;
                            obj1.Properties[string.Format("textPosition{0}", textposition)] = value;
                            textposition++;
                        }
                        //Состояние текстовой графики
                        else if (isfile == false && line.LastIndexOf("w") == line.Length - 1)
                        {
                            // Lines ending in "w" are numbered as textGraficsState. The third pass
                            // reads the first number of entry n as the height of path n.
                            string value = line;
                            if (value.Length > 0 && value.ToString() != " ")
                            {
                                obj1.Properties[string.Format("textGraficsState{0}", textgraficsstate)] = value;
                                textgraficsstate++;
                            }
                        }
                        //Текст
                        else if (isfile == false && line.LastIndexOf("Tj") == line.Length - 2)
                        {
                            string value = line;
                            obj1.Properties[string.Format("text{0}", text)] = value;
                            text++;
                        }
                        //Построение пути
                        else if (isfile == false && line.LastIndexOf(" m") == line.Length - 2)
                        {
                            // Move-to ("x y m") and line-to ("x y l") lines are numbered
                            // separately. The third pass joins entry n of each into one path
                            // element.
                            string value = line;
                            obj1.Properties[string.Format("pathConstructionM{0}", pathconstructionm)] = value;
                            pathconstructionm++;
                        }
                        else if (isfile == false && line.LastIndexOf(" l") == line.Length - 2)
                        {
                            string value = line;
                            obj1.Properties[string.Format("pathConstructionL{0}", pathconstructionl)] = value;
                            pathconstructionl++;
                        }
                        else if (isfile == false && line.LastIndexOf("S") == line.Length - 1)
                        {
                            // Lines ending in "S" are numbered as pathPainting entries.
                            string value = line;
                            obj1.Properties[string.Format("pathPainting{0}", pathpainting)] = value;
                            pathpainting++;
                        }
                        //Цвет
                        else if (isfile == false && line.Length > 2)
                        {
                            // Fill colors ("rg") become color entries and stroke colors ("RG")
                            // become mainColor entries. A line starting with q or Q, such as "q 1
                            // 0 0 rg", is not counted.
                            if (line.Substring(line.Length - 2) == "rg")
                            {
                                string value = line;
                                if (value.Length > 0 && value[0].ToString() != "q" && value[0].ToString() != "Q")
                                {
                                    obj1.Properties[string.Format("color{0}", color)] = value;
                                    color++;
                                }
                            }
                            else if (line.Substring(line.Length - 2) == "RG")
                            {
                                string value = line;
                                if (value.Length > 0 && value[0].ToString() != "q" && value[0].ToString() != "Q")
                                {
                                    obj1.Properties[string.Format("mainColor{0}", maincolor)] = value;
                                    maincolor++;
                                }
                            }
                        }
                    }
                }
            }

            //Заполнение полей документа
            int indexPage = 0;
            // Third pass. It builds the document in object order, so ParentPageIndex and the
            // element parsers see a page only after that page's own object has been handled.
            foreach (StiPdfImportObject obj in objects)
            {
                if (obj != null)
                {
                    int parentIndex = 0;
                    if (obj.Type != "Page")
                    {
                        // Computed for every non-page object, before its type is checked, against
                        // the pages added so far. It chooses the target page in every element
                        // branch except the two selection branches.
                        parentIndex = StiPdfImportUtils.ParentPageIndex(doc, obj);
                    }
                    //Создание страниц
                    if (obj.Type == "Page")
                    {
                        StiPdfImportPage page = new StiPdfImportPage();

                        // Annots holds a reference such as "12 0 R"; its first number is the ID of
                        // the object that lists the page's annotations.
                        string annots = obj.Properties["Annots"] as string;
                        if (annots != null)
                        {
                            int annot = int.Parse(annots.Split(' ')[0]);
                            StiPdfImportObject annotObj = StiPdfImportUtils.GetObjById(objects, annot);
                            // The list comes from that object's second line. For "[ 5 0 R 6 0 R
                            // ]", removing two leading characters and splitting on 'R' gives "5 0
                            // ", " 6 0 " and " ]". The last piece is skipped, and dropping the
                            // last two characters of the others leaves "5 " and " 6 ", which parse
                            // as IDs 5 and 6.
                            string[] refs = annotObj.StringLines[1].Remove(0, 2).Split('R');

                            for (int i = 0; i < refs.Length - 1; i++)
                            {
                                page.ElementsIndexCollection.Add(int.Parse(refs[i].Remove(refs[i].Length - 2, 2)));
                            }
                        }

                        //Получение данных о фоне страницы, прямоугольниках и тексте страницы
                        string content = obj.Properties["Contents"] as string;
                        if (content != null)
                        {
                            //Получение ссылки на объект с информацией о фоне страницы, прямоугольниках и тексте страницы
                            int contentID = int.Parse(content.Split(' ')[0]);
                            // The Contents object holds the page's drawing operators, already
                            // numbered during the second pass.
                            StiPdfImportObject contentObj = StiPdfImportUtils.GetObjById(objects, contentID);

                            //Получение цвета, задающего фон страницы
                            if (!string.IsNullOrEmpty(contentObj.Properties["color1"] as string))
                            {
                                // The background uses only the second fill color (color1) and the
                                // second graphics state (transparency1). The alpha goes into
                                // ARGBBackground first: it is the transparency value with its
                                // first two and last four characters removed. Then come the color
                                // components, so "1 1 1 rg" loses its last three characters and
                                // adds 1, 1 and 1.
                                string[] color = (contentObj.Properties["color1"] as string).Remove((contentObj.Properties["color1"] as string).Length - 3, 3).Split(' ');
                                page.ARGBBackground.Add(Double.Parse((contentObj.Properties["transparency1"] as string).Remove((contentObj.Properties["transparency1"] as string).Length - 4, 4).Remove(0, 2)));
                                for (int i = 0; i < color.Length; i++)
                                {
                                    // The invariant culture makes "0.5" parse the same way on any
                                    // machine locale.
                                    page.ARGBBackground.Add(double.Parse(color[i], System.Globalization.CultureInfo.InvariantCulture));
                                }
                            }

                            //Получение данных о прямоугольниках и тексте
                            int count1 = 0;
                            // Makes one path element per index n while both pathConstructionM{n}
                            // and pathConstructionL{n} exist, and stops at the first missing pair.
                            // textGraficsState{n} is required as well; if it is missing, Split is
                            // called on null and throws.
                            while (!string.IsNullOrEmpty(contentObj.Properties[string.Format("pathConstructionM{0}", count1)] as string) && !string.IsNullOrEmpty(contentObj.Properties[string.Format("pathConstructionL{0}", count1)] as string))
                            {
                                //Создаём Path
                                StiPdfImportPathElement pathElement = new StiPdfImportPathElement();

                                //  Получение данных о текущем элементе
                                string[] pathConstructionM = (contentObj.Properties[string.Format("pathConstructionM{0}", count1)] as string).Split(' ');
                                string[] pathConstructionL = (contentObj.Properties[string.Format("pathConstructionL{0}", count1)] as string).Split(' ');
                                string[] textGraficsState = (contentObj.Properties[string.Format("textGraficsState{0}", count1)] as string).Split(' ');

                                if (!string.IsNullOrEmpty(contentObj.Properties[string.Format("mainColor{0}", count1)] as string))
                                {
                                    // The stroke color is optional. When mainColor{n} is present,
                                    // pathTransparency{n} must be present too, and both are
                                    // decoded as for the page background.
                                    string[] color = (contentObj.Properties[string.Format("mainColor{0}", count1)] as string).Remove((contentObj.Properties[string.Format("mainColor{0}", count1)] as string).Length - 3, 3).Split(' ');
                                    pathElement.ARGBBackground.Add(Double.Parse((contentObj.Properties[string.Format("pathTransparency{0}", count1)] as string).Remove((contentObj.Properties[string.Format("pathTransparency{0}", count1)] as string).Length - 4, 4).Remove(0, 2)));
                                    for (int i = 0; i < color.Length; i++)
                                    {
                                        pathElement.ARGBBackground.Add(double.Parse(color[i], System.Globalization.CultureInfo.InvariantCulture));
                                    }
                                }

                                //  Заполнение данными об элементе
                                pathElement.X = decimal.Parse(pathConstructionM[0].ToString(), System.Globalization.CultureInfo.InvariantCulture);
                                // For "100 200 m", "300 200 l" and "2 w", X is 100, Y is 200,
                                // Width is 300 (the line-to x taken as is, not a difference) and
                                // Height is 2.
                                pathElement.Y = decimal.Parse(pathConstructionM[1].ToString(), System.Globalization.CultureInfo.InvariantCulture);
                                pathElement.Width = decimal.Parse(pathConstructionL[0].ToString(), System.Globalization.CultureInfo.InvariantCulture);
                                pathElement.Height = decimal.Parse(textGraficsState[0].ToString(), System.Globalization.CultureInfo.InvariantCulture);

                                //  Добавление Path в элементы
                                page.Elements.Add(pathElement);

                                count1++;
                            }
                        }

                        //Заполнение данных о размерах страницы
                        string[] mediabox = (obj.Properties["MediaBox"] as string).Split(' ');
                        // MediaBox is split on spaces, so "[ 0 0 612 792 ]" yields "[", "0", "0",
                        // "612", "792" and "]". Items 3 and 4 give width 612 and height 792. A
                        // value with no spaces inside the brackets yields fewer pieces, and
                        // reading index 4 throws.
                        string width = mediabox[3];
                        string height = mediabox[4];
                        page.Width = decimal.Parse(width.ToString(), System.Globalization.CultureInfo.InvariantCulture);
                        page.Height = decimal.Parse(height.ToString(), System.Globalization.CultureInfo.InvariantCulture);

                        //Добавление страницы в коллекцию страниц документа
                        doc.Pages.Add(page);
                        indexPage++;
                    }

                    //Создание в документе объекта, хранящего список шрифтов
                    else if (obj.Type == "Catalog")
                    {
                        // AcroForm is followed only to collect fonts; its object is found by the
                        // first number of the reference.
                        string acroform = obj.Properties["AcroForm"] as string;
                        if (acroform != null)
                        {
                            int acroFormID = int.Parse(acroform.Split(' ')[0]); //Получение ссылки на объект, связанный со списком шрифтов
                            StiPdfImportObject acroFormObj = StiPdfImportUtils.GetObjById(objects, acroFormID); //Получение объекта, связанного со списком шрифтов

                            // data is true between a line whose first word is "/Font" and the next
                            // line whose first word is ">>". The ">>" test comes before the font
                            // handling and the "/Font" test after it, so neither marker line is
                            // read as a font.
                            bool data = false;
                            foreach (string line in acroFormObj.StringLines.ToArray())
                            {
                                if (line.Split(' ')[0] == ">>")
                                {
                                    data = false;
                                }
                                if (data == true)
                                {
                                    StiPdfImportFont font = new StiPdfImportFont(); //Создание объекта, хранящего все свойства шрифта
                                    // Each font line is read as "/Name ID ...". For example,
                                    // "/Helv 7 0 R" gives name "Helv" and font object 7.
                                    font.Name = line.Split(' ')[0].Remove(0, 1); //Получение названия шрифта
                                    int fontID = int.Parse(line.Split(' ')[1]);
                                    StiPdfImportObject fontObj = StiPdfImportUtils.GetObjById(objects, fontID); //Получение информации о шрифте из pdf
                                    // BaseFont may carry a prefix before '+', which is dropped. Each '#'
                                    // segment after the first drops its two hex digits and is
                                    // joined with a space; for example, "Arial#20Black" becomes
                                    // "Arial Black". The last segment is also cut at ','.
                                    string[] fontName = (fontObj.Properties["BaseFont"] as string).Split('+').Last().Split('#'); //Получение имени шрифта

                                    string fontSTR = (fontObj.Properties["BaseFont"] as string).Split('+').Last().Split('#')[0];
                                    for (int i = 1; i < fontName.Length; i++)
                                    {
                                        if (i != fontName.Length - 1)
                                        {
                                            fontSTR = fontSTR + " " + fontName[i].Remove(0, 2);
                                        }
                                        else
                                        {
                                            fontSTR = fontSTR + " " + fontName[i].Split(',')[0].Remove(0, 2);
                                        }
                                    }

                                    // The family name must match an installed font, because
                                    // System.Drawing.FontFamily throws ArgumentException
                                    // otherwise. Size 9 and the regular style are fixed, whatever
                                    // the PDF holds.
                                    font.PdfFont = new System.Drawing.Font(new System.Drawing.FontFamily(fontSTR), 9, System.Drawing.FontStyle.Regular); //Получение шрифта из pdf файла по его имени

                                    doc.Fonts.Add(font);
                                }

                                if (line.Split(' ')[0] == "/Font")
                                {
                                    data = true;
                                }
                            }
                        }
                    }

                    //Определение элемента типа TextBox
                    else if (obj.Type == "Annot" && obj.Properties["FT"] as string == "Tx" && obj.Properties["K"] == null && obj.Properties["C"] == null)
                    {
                        // A text field (FT Tx) with neither K nor C becomes a plain text box.
                        StiPdfImportTextBoxElement textbox = StiPdfTextBoxParser.TextBoxParser(doc, obj);

                        doc.Pages[parentIndex].Elements.Add(textbox);
                    }

                    //Определение элемента типа NumberBox/DateTimeBox
                    else if (obj.Type == "Annot" && obj.Properties["FT"] as string == "Tx" && (obj.Properties["K"] != null || obj.Properties["C"] != null))
                    {
                        //Получение информации об элементе из структуры файла
                        string kids = obj.Properties["K"] as string;
                        // K points to an object whose JS entry names a keystroke function, and
                        // that name chooses between a number box and a date/time box.
                        int kidsID = int.Parse(kids.Split(' ')[0]);
                        StiPdfImportObject kidsObj = StiPdfImportUtils.GetObjById(objects, kidsID); //Получение информации об объекте, связанном с текущим объектом
                        // For a JS value such as "(AFNumber_Keystroke\(...\))", the text before
                        // the first backslash is "(AFNumber_Keystroke". Dropping its first
                        // character leaves the function name.
                        string math = (kidsObj.Properties["JS"] as string).Split('\\')[0].Remove(0, 1);

                        // Any other function name adds no element for this field.
                        if (math == "AFNumber_Keystroke")
                        {
                            StiPdfImportNumberBoxElement numberbox = StiPdfNumberBoxParser.NumberBoxParser(doc, objects, obj);

                            doc.Pages[parentIndex].Elements.Add(numberbox);
                        }
                        else if (math == "AFDate_KeystrokeEx" || math == "AFTime_Keystroke")
                        {
                            StiPdfImportDateTimeBoxElement datetimebox = StiPdfDateTimeBoxParser.DateTimeBoxParser(doc, objects, obj);

                            doc.Pages[parentIndex].Elements.Add(datetimebox);
                        }
                    }

                    //Определение элемента типа DropDownBox
                    else if (obj.Type == "Annot" && obj.Properties["FT"] as string == "Ch" && (obj.Properties["Opt"] as string).Remove((obj.Properties["Opt"] as string).Length - 1, 1).Remove(0, 1).Split(')')[0].StartsWith("("))
                    {
                        // A choice field (FT Ch) is classified by its Opt value. The outer
                        // characters are removed and the text before the first ')' is tested.
                        // "[(A)(B)]" gives "(A" and becomes a drop-down box; "[[(a)(A)]]" gives
                        // "[(a" and becomes a list box. Opt must be present for either test.
                        StiPdfImportDropDownBoxElement dropDownbox = StiPdfDropDownBoxParser.DropDownBoxParser(doc, obj);

                        doc.Pages[parentIndex].Elements.Add(dropDownbox);
                    }

                    //Определение элемента типа ListBox
                    else if (obj.Type == "Annot" && obj.Properties["FT"] as string == "Ch" && (obj.Properties["Opt"] as string).Remove((obj.Properties["Opt"] as string).Length - 1, 1).Remove(0, 1).Split(')')[0].StartsWith("(") == false)
                    {
                        // Taken when the Opt test above is false, so every choice field with an
                        // Opt value reaches one of these two branches.
                        StiPdfImportListBoxElement listBox = StiPdfListBoxParser.ListBoxParser(doc, obj);

                        doc.Pages[parentIndex].Elements.Add(listBox);
                    }

                    //Определение элемента типа SingleSelection
                    else if (obj.Properties["FT"] as string == "Btn" && string.IsNullOrEmpty(obj.Properties["I"] as string) && obj.Properties["Kids"] != null && !string.IsNullOrEmpty(StiPdfImportUtils.GetObjById(objects, int.Parse((obj.Properties["Kids"] as string).Remove((obj.Properties["Kids"] as string).Length - 3, 3).Remove(0, 2).Split('R')[0].Remove((obj.Properties["Kids"] as string).Remove((obj.Properties["Kids"] as string).Length - 3, 3).Remove(0, 2).Split('R')[0].Length - 2, 2))).Properties["S"] as string) && !string.IsNullOrEmpty(StiPdfImportUtils.GetObjById(objects, int.Parse((obj.Properties["Kids"] as string).Remove((obj.Properties["Kids"] as string).Length - 3, 3).Remove(0, 2).Split('R')[0].Remove((obj.Properties["Kids"] as string).Remove((obj.Properties["Kids"] as string).Length - 3, 3).Remove(0, 2).Split('R')[0].Length - 2, 2))).Properties["W"] as string))
                    {
                        StiPdfImportSingleSelectionElement singleSelection = StiPdfSingleSelectionParser.SingleSelectionParser(doc, objects, obj);

                        // The target page comes from ParentPageIndex applied to the first kid
                        // object, not from parentIndex.
                        doc.Pages[StiPdfImportUtils.ParentPageIndex(doc, StiPdfImportUtils.GetObjById(objects, int.Parse((obj.Properties["Kids"] as string).Remove((obj.Properties["Kids"] as string).Length - 3, 3).Remove(0, 2).Split('R')[0].Remove((obj.Properties["Kids"] as string).Remove((obj.Properties["Kids"] as string).Length - 3, 3).Remove(0, 2).Split('R')[0].Length - 2, 2))))].Elements.Add(singleSelection);
                    }

                    //Определение элемента типа MultipleSelection
                    else if (obj.Properties["FT"] as string == "Btn" && string.IsNullOrEmpty(obj.Properties["I"] as string) && obj.Properties["Kids"] != null && string.IsNullOrEmpty(StiPdfImportUtils.GetObjById(objects, int.Parse((obj.Properties["Kids"] as string).Remove((obj.Properties["Kids"] as string).Length - 3, 3).Remove(0, 2).Split('R')[0].Remove((obj.Properties["Kids"] as string).Remove((obj.Properties["Kids"] as string).Length - 3, 3).Remove(0, 2).Split('R')[0].Length - 2, 2))).Properties["S"] as string) && string.IsNullOrEmpty(StiPdfImportUtils.GetObjById(objects, int.Parse((obj.Properties["Kids"] as string).Remove((obj.Properties["Kids"] as string).Length - 3, 3).Remove(0, 2).Split('R')[0].Remove((obj.Properties["Kids"] as string).Remove((obj.Properties["Kids"] as string).Length - 3, 3).Remove(0, 2).Split('R')[0].Length - 2, 2))).Properties["W"] as string))
                    {
                        // Uses the same kid ID extraction and page lookup as the branch above, and
                        // is taken when the first kid has neither S nor W.
                        StiPdfImportMultipleSelectionElement multipleSelection = StiPdfMultipleSelectionParser.MultipleSelectionParser(doc, objects, obj);

                        doc.Pages[StiPdfImportUtils.ParentPageIndex(doc, StiPdfImportUtils.GetObjById(objects, int.Parse((obj.Properties["Kids"] as string).Remove((obj.Properties["Kids"] as string).Length - 3, 3).Remove(0, 2).Split('R')[0].Remove((obj.Properties["Kids"] as string).Remove((obj.Properties["Kids"] as string).Length - 3, 3).Remove(0, 2).Split('R')[0].Length - 2, 2))))].Elements.Add(multipleSelection);
                    }

                    //Определение элемента типа CheckBox
                    else if (obj.Type == "Annot" && string.IsNullOrEmpty(obj.Properties["Parent"] as string) && !string.IsNullOrEmpty(obj.Properties["Off"] as string) && obj.Properties["FT"] as string == "Btn" && string.IsNullOrEmpty(obj.Properties["I"] as string))
                    {
                        // A stand-alone checkbox is an annotation button with no Parent, an Off
                        // entry and no I.
                        StiPdfImportCheckBoxElement checkBox = StiPdfCheckBoxParser.CheckBoxParser(doc, obj);

                        doc.Pages[parentIndex].Elements.Add(checkBox);
                    }

                    //Определение элемента типа Image
                    else if (obj.Type == "Annot" && obj.Properties["FT"] as string == "Btn" && !string.IsNullOrEmpty(obj.Properties["I"] as string))
                    {
                        StiPdfImportImageElement image = StiPdfImageParser.ImageParser(file, objects, obj);

                        doc.Pages[parentIndex].Elements.Add(image);
                    }

                    //Определение элемента типа Button
                    else if (obj.Type == "Annot" && obj.Properties["FT"] as string == "Btn" && obj.Properties["Opt"] == null)
                    {
                        // Reached only by buttons that failed every earlier button test. Such a
                        // button with a non-null Opt gets no element.
                        StiPdfImportButtonElement button = StiPdfButtonParser.ButtonParser(doc, objects, obj);

                        doc.Pages[parentIndex].Elements.Add(button);
                    }

                    //Определение элемента типа DigitalSignature
                    else if (obj.Type == "Annot" && obj.Properties["FT"] as string == "Sig")
                    {
                        // Signature fields (FT Sig) are handed to the digital signature parser.
                        StiPdfImportDigitalSignatureElement digitalsignature = StiPdfDigitalSignatureParser.DigitalSignatureParser(doc, obj);

                        doc.Pages[parentIndex].Elements.Add(digitalsignature);
                    }
                }
            }

            // Objects that match no branch add nothing. The result holds pages, fonts and elements
            // in object order.
            return doc;
        }
    }
}
