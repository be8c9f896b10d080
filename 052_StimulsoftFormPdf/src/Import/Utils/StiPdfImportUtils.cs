/*
 * Turns the raw text and bytes of a PDF form into parsed objects and settings for form elements.
 * PdfDocumentPreparer builds one line list, splicing in decoded stream contents; when
 * document.isObjStreamHere is set it first re-tokenises the lines through StringParser.
 * ObjectCreator groups that list into StiPdfImportObject instances, and the Finder methods copy
 * values from each object's Properties table onto a StiPdfImportElement. FontCollector fills
 * document.Fonts, which XObjectTextFinder, TextConverter and FontFinder read afterwards. The
 * remaining helpers merge alpha masks into bitmaps, inflate compressed streams and search raw
 * bytes.
 */
using System;
using Stimulsoft.Form.Pdf.Import.Document;
using Stimulsoft.Form.Pdf.Import.Elements.Base;
using Stimulsoft.Form.Pdf.Import.Fonts;
using System.Collections.Generic;
using Stimulsoft.Form.Pdf.Import.Elements;
using System.Text;
using System.Drawing;
using System.IO.Compression;
using System.IO;
using System.Drawing.Text;
using System.Drawing.Imaging;
using Stimulsoft.Form.Components;
using System.Globalization;
using System.Linq;
using Stimulsoft.Base;

namespace Stimulsoft.Form.Pdf.Import.Utils
{
	/// <summary>
	/// Holds only static helpers. The shared state they touch lives on the StiPdfImportDocument
	/// passed in: chiefly its Fonts list, its PdfBytes and its isObjStreamHere flag, which switches
	/// several methods between two parsing branches.
	/// </summary>
	internal class StiPdfImportUtils
	{
		#region Methods
		/// <summary>
		/// Builds stringsWithStreams, the single line list that ObjectCreator consumes. The bool
		/// and int parameters are value copies, so they only seed local state and nothing flows
		/// back through them; the only output is what gets appended to stringsWithStreams. Regular
		/// stream bodies are replaced by their pre-decoded lines, taken in order from streams in
		/// object-stream mode or from streamsStrings otherwise. The lines of objectStreams are
		/// appended after every ordinary line, one entry for each object stream found.
		/// </summary>
		internal static void PdfDocumentPreparer(StiPdfImportDocument document, string[] pdfStringLines, bool isStringRemove, int streamIndex,
			List<string[]> streams, List<string> stringsWithStreams, List<string[]> streamsStrings, bool isObjectStream, List<string[]> objectStreams, int objectStreamCounter)
		{
			//Splits the string containing '/' and returns separated strings
			if (document.isObjStreamHere)
			{
				// In object-stream mode the incoming lines are still coarse. StringParser cuts
				// each of them at key, '<<', '>>', 'stream' and 'endobj' boundaries, and the finer
				// array replaces pdfStringLines for both passes below.
				var list = new List<string>();
				foreach (var str in pdfStringLines)
				{
					StringParser(str, list);
				}
				pdfStringLines = list.ToArray();
			}			

			// First pass: every line is copied, except that while isStringRemove is set the raw
			// stream body is skipped and the decoded lines are inserted at 'endstream'. Trace: '10
			// 0 obj', '<<', '/Length 5', '>>', 'stream', body, 'endstream', 'endobj' gives the
			// same list with the body replaced by the lines of entry streamIndex, and streamIndex
			// then moves to the next stream.
			for(int i = 0; i < pdfStringLines.Length; i++)
			{
				// The 'endstream' test runs before the copy below. Once removal stops, the decoded
				// lines therefore go in first and 'endstream' itself is still copied right after
				// them.
				if (isStringRemove && pdfStringLines[i] == "endstream")
				{
					isStringRemove = false;
					if (document.isObjStreamHere)
					{
						// When there are fewer decoded entries than stream blocks, the body of an
						// extra block is dropped and nothing is inserted in its place.
						if (streamIndex < streams.Count)
						{
                            foreach (var str in streams[streamIndex])
                            {
                                stringsWithStreams.Add(str);
                            }
                        }						
					}
					else
					{
						// Outside object-stream mode the decoded lines come from streamsStrings.
						// The shared streamIndex means both lists are indexed by the order in
						// which stream blocks appear in the text.
						if (streamIndex < streamsStrings.Count)
						{
							foreach (var str in streamsStrings[streamIndex])
							{
								stringsWithStreams.Add(str);
							}
						}
					}
					// This is advanced even when no decoded entry existed, so later streams keep
					// their one-to-one match with list positions.
					streamIndex++;
				}
				if (!isStringRemove)
				{
					stringsWithStreams.Add(pdfStringLines[i]);
				}
				// The 'stream' line itself is copied before removal starts. The check two lines
				// back keeps object streams out of this pass; their bodies are handled by the
				// second loop. The text must match exactly, two spaces included, which is the
				// shape StringParser produces for '<</Type/ObjStm>>' (traced there). A 'stream'
				// token at index 0 or 1 would make the i - 2 lookup throw, so it is expected to
				// sit at least two lines in.
				if (pdfStringLines[i] == "stream" && pdfStringLines[i - 2] != "/Type  /ObjStm")
				{
					isStringRemove = true;
				}
			}

			// Second pass: once an object stream's 'endobj' is reached, that object stream's
			// pre-split contents from objectStreams are appended. All object-stream contents thus
			// end up after every line of the first pass, in the order the object streams appear.
			// objectStreams needs at least one entry for each object stream, or the indexing
			// throws.
			for ( var l = 0; l < pdfStringLines.Length; l++) 
			{
				if (pdfStringLines[l] == "stream" && pdfStringLines[l - 2] == "/Type  /ObjStm")
				{
					isObjectStream = true;
				}
                if (isObjectStream && pdfStringLines[l] == "endobj")
                {
                    foreach (var str in objectStreams[objectStreamCounter])
                    {
                        stringsWithStreams.Add(str);
                    }
                    objectStreamCounter++;
                    // Cleared so that only the 'endobj' closing an object stream triggers an
                    // append; the 'endobj' lines of ordinary objects that follow it are passed
                    // over.
                    isObjectStream = false;
                }
            }	

			objectStreamCounter = 0;
        }

		/// <summary>
		/// Groups the flat line list into objects with a small state machine. A line ending in
		/// 'obj' (but not 'endobj') opens a new object, and 'endobj' closes it and adds it to
		/// objects. The lines from 'xref' to 'trailer' form one extra object whose Type is 'xref'.
		/// Lines outside any object are dropped. newObject and isStream, passed by value, only give
		/// the starting state. Inside a stream every line goes to the open object unchanged, so
		/// stream text that happens to end in 'obj' cannot open a new object.
		/// </summary>
		internal static void ObjectCreator(List<string> stringsWithStreams, bool isStream, StiPdfImportObject newObject, List<StiPdfImportObject> objects)
		{
			//Forms objects from lines
			foreach (var str in stringsWithStreams)
			{
				// This branch runs before any header test, so it needs an open object; a stream
				// line reached while newObject is null would throw. The 'endstream' line is also
				// stored here, because the flag is only cleared after the line has been handled.
				if(isStream)		//Stream in the object
				{
					newObject.StringLines.Add(str);
				}
				else if (str.Length > 5 && str.LastIndexOf("endobj") != str.Length - 6 && str.LastIndexOf("obj") == str.Length - 3)		//Pototype of the object
				{
					// The ID is the text before the first space, so '12 0 obj' gives 12. A header
					// without a space makes IndexOf return -1 and Substring throw, and a
					// non-numeric prefix makes int.Parse throw. A lone 'endobj' fails the test
					// above (LastIndexOf returns 0, which equals 6 - 6) and reaches the closing
					// branch instead.
					var id = int.Parse(str.Substring(0, str.IndexOf(" ")));
					newObject = new StiPdfImportObject();
					newObject.ID = id;
					newObject.StringLines.Add(str);
				}
				else if (str.Length > 5 && str.LastIndexOf("endobj") == str.Length - 6)		//End of the object
				{
					// The closing line is stored only if an object is open. objects.Add runs
					// either way, and the slot is then cleared, so the lines that follow are
					// ignored until the next header.
					if (newObject != null)
					{
                        newObject.StringLines.Add(str);
					}					
                    objects.Add(newObject);
					newObject = null;
				}
				else if (str.Length == 4 && str.LastIndexOf("xref") == str.Length - 4)		//Start of the xref object
				{
					// Whatever newObject holds when 'xref' arrives is added to the list before the
					// cross-reference object begins. Because of the length test, only a line that
					// is exactly 'xref' counts.
					objects.Add(newObject);
					newObject = new StiPdfImportObject();
                    newObject.Type = "xref";
					newObject.StringLines.Add(str);
				}
				else if (str.Length == 7 && str.LastIndexOf("trailer") == str.Length - 7)		//End of the xref(trailer) object
				{
					// Only a line that is exactly 'trailer' ends the cross-reference object, and
					// it is stored as that object's last line. The trailer dictionary after it
					// lies outside every object and is dropped up to the next header.
					if (newObject != null)
					{
                        newObject.StringLines.Add(str);
                    }					
                    objects.Add(newObject);
					newObject = null;
				}
				else if (newObject != null)
				{
					// Every other line inside an open object is kept in order, dictionary tokens
					// and the 'stream' line included. Lines between objects are skipped.
					newObject.StringLines.Add(str);
				}

				// The flag is set after the 'stream' line has already been stored through the
				// branches above, so only the lines after it are treated as stream content.
				if (str == "stream")		//Checking for stream
				{
					isStream = true;
				}
				else if (str == "endstream")
				{
					// The flag is cleared after the stream branch has stored 'endstream', so the
					// closing line stays with its object.
					isStream = false;
				}
			}
		}

		/// <summary>
		/// Reads the field flags from 'Ff' and keeps only the two lowest bits: value 1 sets
		/// IsReadOnly and value 2 sets Required. Higher bits are ignored, so 4098 &amp; 3 = 2 marks
		/// the field as required only. Properties that are already true are never reset to false
		/// here. A null or empty value leaves both untouched, and a non-integer value makes
		/// int.Parse throw.
		/// </summary>
		internal static void PropertyFinder(StiPdfImportObject element, StiPdfImportElement importElement)
		{
			//Gets element properties
			var propertyIndex = element.Properties["Ff"] as string;
			if (!string.IsNullOrEmpty(propertyIndex))
			{
				switch (int.Parse(propertyIndex) & 3)
				{
					case 1:		//Read only
						importElement.IsReadOnly = true;
						break;
					case 2:		//Required
						importElement.Required = true;
                        break;
                    case 3:		//Read only and required
                        importElement.IsReadOnly = true;
                        importElement.Required = true;
                        break;
					default:
						break;
				}
			}		
		}

		/// <summary>
		/// Cuts raw PDF text into the token lines the rest of the import works with. Each physical
		/// line is walked character by character. A new token starts before a '/' that follows
		/// neither '(' nor a space, before '&lt;&lt;' and '&gt;&gt;', before 'stream' and 'endobj',
		/// and before a '[' right after 'obj'. Spaces are inserted after certain keys so that the
		/// key and its value stay in one token. Every line ends by adding whatever is left in the
		/// builder, so empty strings can appear in the output.
		/// </summary>
		internal static void StringParser(string st, List<string> stringCollection)	//Splits the string containing '/'
		{
			// All three newline conventions are reduced to '\n' before splitting. The '\r\n'
			// replacement must come first; otherwise every CR LF pair would become two breaks with
			// an empty line between them.
			st = st.Replace("\r\n", "\r").Replace("\r", "\n");			
			var strings = st.Split('\n');
			foreach (var str in strings)
			{
				// The builder and both flags are reset for each physical line, so no token ever
				// spans two lines.
				var builder = new StringBuilder();
				bool whiteCharNeeded = true;
				bool isItTextLine = false;
				// For each character the checks below run in a fixed order, and the character
				// itself is appended only after all of them. Every cut made here therefore happens
				// before the current character, which always starts the next token.
				for(int i = 0; i < str.Length; i++)
				{
					//empty char behind Tj or TJ instruction
					if (str.Length > 1 && i > 2 && str[i] == '/')
					{
						// On a line ending in 'Tj' or 'TJ', a '/' never splits the line.
						// isItTextLine also suppresses the padding space near the end of the loop.
						// Both flags are reset after every character, so the effect covers that
						// one '/' only.
						if (str.Substring(str.Length - 2) == "Tj" || str.Substring(str.Length - 2) == "TJ")
						{
							whiteCharNeeded = false;
							isItTextLine = true;
						}
					}					
					//empty char behind the /AS definition
					if (i > 3 && str[i] == '/' && str[i - 1] == 'S' && str[i - 2] == 'A')
					{
						// A key from this group (/AS here, and likewise ColorSpace, Name,
						// BaseFont, /S, Type, FT and Subtype below) that is directly followed by
						// '/' keeps its value in the same token. One space is appended here.
						// Because whiteCharNeeded is now false, the split at the '/' is skipped
						// and a second space goes in just before the '/'. The bound i > 3 means a
						// line that begins '/AS/' is not matched, since that '/' sits at index 3.
						whiteCharNeeded = false;
						builder.Append(" ");
					}
					//empty char behind the /DV definition
					if (i > 3 && str[i] == '(' && str[i - 1] == 'V' && str[i - 2] == 'D')
					{
						// For 'DV(' the padding goes in front of the '(', so the default-value
						// string stays in the key's token: '/DV(Yes)' in the middle of a line
						// becomes '/DV  (Yes)'.
						whiteCharNeeded = false;
						builder.Append(" ");
					}
					//empty char behind the /ColorSpace definition
					if (i > 10 && str[i] == '/' && str[i - 10] == 'C' && str[i - 9] == 'o' && str[i - 8] == 'l' && str[i - 7] == 'o' && str[i - 6] == 'r' && str[i - 5] == 'S' && str[i - 4] == 'p' && str[i - 3] == 'a' && str[i - 2] == 'c' && str[i - 1] == 'e')
					{
						// Compares the ten characters before the '/' with 'ColorSpace', so a name
						// value glued to that key stays in its token, separated by two spaces.
						whiteCharNeeded = false;
						builder.Append(" ");
					}
					//empty char behind the /Name definition
					if (i > 4 && str[i] == '/' && str[i - 4] == 'N' && str[i - 3] == 'a' && str[i - 2] == 'm' && str[i - 1] == 'e')
					{
						whiteCharNeeded = false;
						builder.Append(" ");
					}
                    //empty char behind the /BaseFont definition
                    if (i > 8 && str[i] == '/' && str[i - 8] == 'B' && str[i - 7] == 'a' && str[i - 6] == 's' && str[i - 5] == 'e' && str[i - 4] == 'F' && str[i - 3] == 'o' && str[i - 2] == 'n' && str[i - 1] == 't')
                    {
                        whiteCharNeeded = false;
                        builder.Append(" ");
                    }
					//empty char behind the /S definition
					if (i > 2 && str[i] == '/' && str[i - 1] == 'S' && str[i - 2] == '/')
					{
						// Matches a '/' whose previous two characters are '/' and 'S'. Because the
						// check looks two characters back, '/AS/' does not trigger it and is left
						// to the /AS rule above.
						whiteCharNeeded = false;
						builder.Append(" ");
					}
                    //empty char behind the /XYZ definition
                    if (i < str.Length - 3 && str[i] == '/' && str[i + 1] == 'X' && str[i + 2] == 'Y' && str[i + 3] == 'Z')
                    {
                        // Unlike the other rules, this one looks ahead. The '/' that begins '/XYZ'
                        // is padded and not split from what precedes it, so a destination such as
                        // '[3 0 R/XYZ 0 0 0]' stays in one token. The bound i < str.Length - 3
                        // keeps the three look-ahead reads inside the line.
                        whiteCharNeeded = false;
                        builder.Append(" ");
                    }
                    //End of the string
                    if (i > 5 && str[i] == '[' && str[i - 3] == 'o' && str[i - 2] == 'b' && str[i - 1] == 'j')
					{
						// A '[' directly after 'obj' ends the header token, so '12 0 obj[1 2]'
						// yields '12 0 obj' on its own. ObjectCreator only recognises a header
						// when 'obj' ends the line.
						stringCollection.Add(builder.ToString());
						builder.Clear();
					}
					//empty char behind the /Type definition
					if (i > 5 && str[i] == '/' && str[i - 4] == 'T' && str[i - 3] == 'y' && str[i - 2] == 'p' && str[i - 1] == 'e')
					{
						// Trace of a whole line: '<</Type/ObjStm>>' yields '' first, because the
						// '<<' check cuts while the builder is still empty. Next comes '<<', cut
						// at the '/' that follows it. Then '/Type  /ObjStm', where this rule pads
						// once, the end-of-loop step pads again and no split happens at the second
						// '/'. Finally '>>' is added after the loop. PdfDocumentPreparer compares
						// against this two-space text. When a space is already present, as in
						// '/Type /ObjStm', i - 4 lands on 'y' and the rule does not fire.
						whiteCharNeeded = false;
						builder.Append(" ");
					}
					//empty char behind the /FT definition
					if (i > 3 && str[i] == '/' && str[i - 1] == 'T' && str[i - 2] == 'F')
					{
						whiteCharNeeded = false;
						builder.Append(" ");
					}
					//empty char behind the /Subtype definition
					if (i > 6 && str[i] == '/' && str[i - 7] == 'S' && str[i - 6] == 'u' && str[i - 5] == 'b' && str[i - 4] == 't' && str[i - 3] == 'y' && str[i - 2] == 'p' && str[i - 1] == 'e')
					{
						whiteCharNeeded = false;
						builder.Append(" ");
					}
					//empty string before the inner String
					if (i > 2 && str[i] == '(' && str[i - 1] == 'T' && str[i - 2] == '/')
					{
						// Only one space is inserted before the '(' of '/T(', and whiteCharNeeded
						// is left alone, so no second space follows: '/T(Name)' in mid-line
						// becomes '/T (Name)'. The same holds for 'JS(', '/V(' and 'Title(' below.
						builder.Append(" ");
					}
                    //empty string before the inner String
                    if (i > 2 && str[i] == '(' && str[i - 1] == 'S' && str[i - 2] == 'J')
                    {
                        builder.Append(" ");
                    }
                    //empty string before the inner String
                    if (i > 2 && str[i] == '(' && str[i - 1] == 'V' && str[i - 2] == '/')
                    {
                        builder.Append(" ");
                    }
                    //empty string before the inner String
                    if (i > 5 && str[i] == '(' && str[i - 5] == 'T' && str[i - 4] == 'i' && str[i - 3] == 't' && str[i - 2] == 'l' && str[i - 1] == 'e')
                    {
                        builder.Append(" ");
                    }
					//Parse the string that has '/' in it into multiple strings
					if (whiteCharNeeded && i > 1 && str[i] == '/' && str[i - 1] != '(' && str[i - 1] != ' ')
					{
						// The main split: a '/' preceded by anything other than '(' or a space
						// starts a new token. '/F 4/Rect' becomes '/F 4' and '/Rect', while '/F
						// /Rect' stays together. Any padding rule above that fired for this
						// character has cleared whiteCharNeeded, and that is what keeps a key and
						// its value together. Because of i > 1, a '/' at index 0 or 1 never
						// splits.
						stringCollection.Add(builder.ToString());
						builder.Clear();				
					}
                    //IDs bigger then 1 have no whitespace at the start, which leads to problems. Adding empty string before new IDs.
                    if (i < str.Length - 1 && str[i] == '(' && str[i + 1] == '/')
                    {
                        // A '(' immediately followed by '/' gets one space in front of it. This is
                        // separate from the split rule, which already skips a '/' that comes right
                        // after '('.
                        builder.Append(" ");
                    }
                    //empty string before and after the array brackets
                    if (str.Length > 1 && i > 1 && str[i] == '[' && str.Substring(str.Length - 2) != "Tj" && str.Substring(str.Length - 2) != "TJ" && str[i - 1] != ' ' && str[0] != '(')
					{	
						// Pads in front of a '[' that is glued to the previous character. Lines
						// ending in 'Tj' or 'TJ' and lines that start with '(' are excluded.
						// Together with the padding after '[' further down, '/Rect[10 20 110 40]'
						// becomes '/Rect [ 10 20 110 40]'.
						builder.Append(" ");
					}
					if (str.Length > 1 && i < str.Length - 1 && str[i] == ']' && str[i + 1] != ' ' && str.Substring(str.Length - 2) != "Tj" && str.Substring(str.Length - 2) != "TJ")
					{
						// For ']' the space is inserted before the bracket, and only when the next
						// character is not a space. A ']' that ends the line is left as it is
						// because of the i < str.Length - 1 bound.
						builder.Append(" ");
					}
					//Checking the end of the element
					if (i < str.Length - 1 && str[i] == '>' && str[i + 1] == '>')
					{
						// Cuts before the first '>' of '>>', so the closing brackets start a token
						// of their own. Whatever follows them on the line joins that token until
						// the next cut, for example the stream rule below.
						stringCollection.Add(builder.ToString());
						builder.Clear();
					}
					//Checking the start of the element
					if (i < str.Length - 1 && str[i] == '<' && str[i + 1] == '<')
					{
						// Cuts before '<<', so a nested dictionary starts a new token. At the very
						// start of a line this adds an empty string, because the builder is still
						// empty.
						stringCollection.Add(builder.ToString());
						builder.Clear();
					}
					//Checking the start of the stream
					if (i > 0 && i < str.Length - 5 && str[i] == 's' && str[i + 1] == 't' && str[i + 2] == 'r' && str[i + 3] == 'e' && str[i + 4] == 'a' && str[i + 5] == 'm' && str[i - 1] != 'd')
					{
						// Cuts before 'stream' when it is not preceded by 'd', so 'endstream'
						// stays whole while '>>stream' yields '>>' and 'stream'. Because of i > 0,
						// a line that starts with 'stream' is not cut, and the upper bound keeps
						// the five look-ahead reads inside the line.
						stringCollection.Add(builder.ToString());
						builder.Clear();
					}
					//Checking the end of the stream
					if (i > 0 && i < str.Length - 5 && str[i] == 'e' && str[i + 1] == 'n' && str[i + 2] == 'd' && str[i + 3] == 'o' && str[i + 4] == 'b' && str[i + 5] == 'j')
					{
						// Cuts before 'endobj' unless it starts the line, so '>>endobj' becomes
						// '>>' and 'endobj', a line that ObjectCreator treats as the end of an
						// object.
						stringCollection.Add(builder.ToString());
						builder.Clear();
					}
                    // This is the second padding space for the key rules above. They clear
                    // whiteCharNeeded, and unless this '/' sits on a line ending in 'Tj' or 'TJ',
                    // one more space is added right before the character. That gives the two-space
                    // gap seen in '/Type  /ObjStm'.
                    if (!whiteCharNeeded && !isItTextLine)
                    {
                        builder.Append(" ");
                    }
					// Reset before the character is appended, so each padding decision applies to
					// one character only.
					whiteCharNeeded = true;
					builder.Append(str[i]);
                    if (str.Length > 1 && i < str.Length - 1 && str[i] == '[' && str[i + 1] != ' ' && str[0] != '(' && str.Substring(str.Length - 2) != "Tj" && str.Substring(str.Length - 2) != "TJ")
                    {
                        // Pads after a '[' that is directly followed by a non-space, under the
                        // same exceptions as the padding before it, so array contents start after
                        // a space.
                        builder.Append(" ");
                    }
                    isItTextLine = false;
                }
				// Whatever remains after the last cut becomes the final token of the line, so an
				// empty physical line contributes one empty string.
				stringCollection.Add(builder.ToString());
			}
		}

		/// <summary>
		/// Produces PNG bytes for image.ImageBytes and chooses its path by mask size. A mask with
		/// more bytes than imageBytes is paired with an encoded image that Bitmap can open, and the
		/// mask is written into its alpha channel. A smaller non-empty mask is paired with raw
		/// colour data of three bytes per pixel, which AddAlphaMask interleaves with the mask into
		/// a 32-bit buffer of imageSizeX by imageSizeY. With no mask, or a mask the same size as
		/// imageBytes, the bitmap argument is saved as it is.
		/// </summary>
		internal static void PicturePreparation(StiPdfImportDocument document, StiPdfImportImageElement image, List<byte> imageBytes, List<byte> maskBytes, Bitmap bitmap, Bitmap maskBitmap, int imageSizeX, int imageSizeY)
		{
			//Preparing images from the form
			if (maskBytes != null && maskBytes.Count > 0 && maskBytes.Count > imageBytes.Count)									//SMask
			{
				// imageBytes must hold an image format that Bitmap can read from a stream. The
				// stream stays open for as long as the bitmap is used, as GDI+ requires for
				// bitmaps created from streams.
				using (var stream = new MemoryStream(imageBytes.ToArray()))
				{
					using (var image24 = new Bitmap(stream))
					{
						// Locking as Format32bppArgb gives four bytes per pixel whatever the
						// source format, so Stride equals Width * 4. That is the layout
						// AddAlphaMask2 expects: the buffer must be four times the mask length,
						// which means the mask needs Width * Height bytes or the call throws.
						var bd = image24.LockBits(new Rectangle(0, 0, image24.Width, image24.Height), ImageLockMode.ReadWrite, PixelFormat.Format32bppArgb);
						var ptr = bd.Scan0;
						// Stride can be negative for bottom-up bitmaps, hence Math.Abs. For 100 by
						// 50 pixels this gives 400 * 50 = 20000 bytes.
						var bytes = Math.Abs(bd.Stride) * image24.Height;
						var rgbValues = new byte[bytes];

						System.Runtime.InteropServices.Marshal.Copy(ptr, rgbValues, 0, bytes);
						image24.UnlockBits(bd);
						// Overwrites in place the fourth byte of every B, G, R, A pixel in
						// rgbValues, leaving the colour bytes alone.
						AddAlphaMask2(rgbValues, maskBytes.ToArray(), bd.Stride, bd.Height);
						// The Bitmap(width, height) constructor creates a 32bpp ARGB bitmap, so
						// the buffer copied in below lines up byte for byte with its locked
						// memory.
						var bitmap32 = new Bitmap(image24.Width, image24.Height);
						var bdb32 = bitmap32.LockBits(new Rectangle(0, 0, bitmap32.Width, bitmap32.Height), ImageLockMode.ReadWrite, PixelFormat.Format32bppArgb);
						var ptrb32 = bdb32.Scan0;
						System.Runtime.InteropServices.Marshal.Copy(rgbValues, 0, ptrb32, rgbValues.Length);
						bitmap32.UnlockBits(bdb32);
            
						using (var mem = new MemoryStream())
						{
							bitmap32.ConvertAndSave(mem, ImageFormat.Png);
							image.ImageBytes = mem.ToArray();
						}
					}
				}
			}
			else if (maskBytes != null && maskBytes.Count > 0 && maskBytes.Count < imageBytes.Count)								//RGB
			{
				// The target size comes from the caller, not from the data. Every copy into locked
				// memory below is clamped with Math.Min, so a buffer longer than imageSizeX *
				// imageSizeY * 4 bytes is cut off rather than written past the bitmap.
				var bitmap2 = new Bitmap(imageSizeX, imageSizeY);
				var b = bitmap2.LockBits(new Rectangle(0, 0, imageSizeX, imageSizeY), ImageLockMode.ReadWrite, PixelFormat.Format32bppArgb);
				var pb = b.Scan0;
				var bufferSize = Math.Abs(b.Stride) * imageSizeY;
				byte[] bba;
				// In object-stream mode the bitmap and maskBitmap arguments, saved as PNG, supply
				// the bytes merged here instead of imageBytes and maskBytes.
				if (document.isObjStreamHere)
				{
					byte[] ibba;
                    using (var imageStream = new MemoryStream())
                    {
                        bitmap.ConvertAndSave(imageStream, ImageFormat.Png);
                        ibba = imageStream.ToArray();
                    }
                    byte[] mbba;
                    using (var maskStream = new MemoryStream())
                    {
                        maskBitmap.ConvertAndSave(maskStream, ImageFormat.Png);
                        mbba = maskStream.ToArray();
                    }
                    bba = AddAlphaMask(ibba, mbba, b.Stride);
					byte[] byteRes = new byte[ibba.Length];
					System.Runtime.InteropServices.Marshal.Copy(bba, 0, pb, Math.Min(Math.Min(byteRes.Length, bba.Length), bufferSize));
					bitmap2.UnlockBits(b);
				}
				else
				{
					// AddAlphaMask needs exactly three bytes of imageBytes per mask byte (one
					// colour triple per pixel), or it throws. b.Stride, four times imageSizeX
					// here, sets the row length of the merged buffer.
					bba = AddAlphaMask(imageBytes.ToArray(), maskBytes.ToArray(), b.Stride);
					byte[] byteRes = new byte[imageBytes.Count];
					// The copy length is the smallest of the source length, the merged buffer and
					// the locked buffer, so the native copy stays inside bitmap2's pixel memory.
					System.Runtime.InteropServices.Marshal.Copy(bba, 0, pb, Math.Min(Math.Min(byteRes.Length, bba.Length), bufferSize));
					bitmap2.UnlockBits(b);
				}

				// The merged buffer bba is copied again into bitmap3, with the same clamp to its
				// locked size, and bitmap3 is the image that gets saved.
				var bitmap3 = new Bitmap(imageSizeX, imageSizeY);
				var bd = bitmap3.LockBits(new Rectangle(0, 0, imageSizeX, imageSizeY), ImageLockMode.ReadWrite, PixelFormat.Format32bppArgb);
				var ptr = bd.Scan0;

				System.Runtime.InteropServices.Marshal.Copy(bba, 0, ptr, Math.Min(bba.Length, Math.Abs(bd.Stride) * imageSizeY));
				bitmap3.UnlockBits(bd);
				// AddAlphaMask fills each row from its last pixel towards its first, so the pixels
				// within each row come out mirrored. Rotate180FlipY, which GDI+ treats the same as
				// a plain horizontal flip, restores left-to-right order and leaves the row order
				// unchanged.
				bitmap3.RotateFlip(RotateFlipType.Rotate180FlipY);
				using (var dataStream = new MemoryStream())
				{
					bitmap3.ConvertAndSave(dataStream, ImageFormat.Png);
					image.ImageBytes = dataStream.ToArray();
				}
			}
			else																											//Rest
			{
				// Reached when maskBytes is null or empty, and also when it has exactly as many
				// bytes as imageBytes; the bitmap argument is saved unchanged.
				using (var mem = new MemoryStream())
				{
					bitmap.ConvertAndSave(mem, ImageFormat.Png);
					image.ImageBytes = mem.ToArray();
				}
			}
		}

		/// <summary>
		/// Interleaves 3-byte colour triples and 1-byte mask values into a 4-byte-per-pixel buffer
		/// laid out like a locked Format32bppArgb bitmap. The output length is image.Length +
		/// mask.Length, and it must equal mask.Length * 4, so image must be exactly three times the
		/// mask length. Rows are filled from their last pixel leftwards; when pixelPos drops below
		/// zero, writing moves to the end of the next row.
		/// </summary>
		internal static byte[] AddAlphaMask(byte[] image, byte[] mask, int stride)
		{
			//Merges imagestream and maskstream  (RGB part)
			var resultBytes = new byte[image.Length + mask.Length];
            var pixelPos = stride - 1;		//First byte in the first line
			var lineCount = 0;				//Line number
			var imageIndex = 0;
			
			// The check runs before any writing. For example, 12 colour bytes with 4 mask bytes
			// give 16 = 4 * 4 and pass, while 12 with 3 give 15 against 12 and throw.
			if (resultBytes.Length != mask.Length * 4)
			{
				throw new Exception("invalid image or mask");
			}

			foreach (var maskByte in mask)
			{
                // Trace with stride 8, that is two pixels per row. The first mask byte goes to
                // offset 7 and its triple to 6, 5 and 4. pixelPos becomes 3, so the second pixel
                // lands at 3, 2, 1 and 0. pixelPos then turns -1, wraps to 7 and lineCount becomes
                // 1, so the third pixel starts at offset 15.
                int pos = pixelPos + lineCount * stride;
                resultBytes[pos] = maskByte;

                // The colour bytes are written below the alpha byte in reverse, with
                // image[imageIndex] nearest to alpha. A triple stored as R, G, B therefore ends up
                // in memory as B, G, R, A, the byte order of a 32bpp ARGB pixel.
                resultBytes[pos - 1] = image[imageIndex];
                resultBytes[pos - 2] = image[imageIndex + 1];
                resultBytes[pos - 3] = image[imageIndex + 2];
				imageIndex += 3;
				pixelPos -= 4;
				// The wrap relies on stride being a multiple of 4, which holds for the 32-bit
				// locks the caller uses. pixelPos then steps from 3 to -1 and back to stride - 1.
				if (pixelPos < 0)
				{
					pixelPos = pixelPos + stride;
					lineCount += 1;
				}
            }

			return resultBytes;
		}

		/// <summary>
		/// Writes mask values into the alpha bytes of an existing 32-bit pixel buffer in place,
		/// leaving the colour bytes alone. It walks the mask from its last value backwards,
		/// starting at the alpha byte of the last pixel in the last row and moving four bytes left
		/// each step. mask[k] therefore ends up on pixel k in top-down, left-to-right order.
		/// </summary>
		internal static void AddAlphaMask2(byte[] image, byte[] mask, int stride, int height)
		{
			//Merges maskstream into imagestream (Alpha part)
			if (image.Length != mask.Length * 4)
			{
				// Each mask byte needs one four-byte pixel: a 2 by 2 buffer of 16 bytes needs
				// exactly 4 mask bytes, and any other count throws before a byte is changed.
				throw new Exception("invalid image or mask");
			}

			{
				var pixelPos = stride - 1;				//First byte in first line
				var lineCount = height - 1;				//last line number

				// Trace for a 2 by 2 image with stride 8: mask[3] goes to offset 7 + 8 = 15 and
				// mask[2] to 11. pixelPos then wraps from -1 to 7 and lineCount drops to 0, so
				// mask[1] goes to 7 and mask[0] to 3.
				for (int i = mask.Length - 1; i >= 0; i--)
				{
					var pos = pixelPos + lineCount * stride;
					image[pos] = mask[i];

					pixelPos = pixelPos - 4;
					if (pixelPos < 0)
					{
						pixelPos = pixelPos + stride;
						lineCount -= 1;
					}
				}
			}
		}

		/// <summary>
		/// Fills importElement.Options from the 'Opt' property. The first and last characters are
		/// stripped and the rest is split on ')', so '[(Yes)(No)]' gives '(Yes', '(No' and a
		/// trailing empty piece, which is skipped along with a lone space. Each piece is cleaned in
		/// one of two ways depending on document.isObjStreamHere, and pieces that look like UTF-16
		/// text are decoded. A missing 'Opt' makes the chained string calls throw.
		/// </summary>
		internal static void OptionsCollector(StiPdfImportDocument document, StiPdfImportObject element, StiPdfImportOptionsElement importElement)
		{
			//Getting option strings form the element
			var optionsToConvert = (element.Properties["Opt"] as string).Remove((element.Properties["Opt"] as string).Length - 1, 1).Remove(0, 1).Split(')');
			foreach (var item in optionsToConvert)
			{
				if (!string.IsNullOrEmpty(item) && item != " ")
				{
					string splitedItem;
					if (document.isObjStreamHere)
					{
						// Object-stream mode: null characters are dropped first. Then a leading
						// '(' is removed, or two characters when the piece starts with a space, so
						// ' (No' becomes 'No'. A piece that is empty after dropping the nulls
						// makes the index check throw.
						splitedItem = item.Replace("\0", "");
						if (splitedItem[0] == '(')
						{
							splitedItem = splitedItem.Remove(0, 1);
						}
						else if (splitedItem[0] == ' ')
						{
                            splitedItem = splitedItem.Remove(0, 2);
                        }
						
                    }
                    else
                    {
                        // Otherwise the first character is removed and the rest is tested for two
                        // leading non-ASCII characters. Encoding.ASCII turns each such character
                        // into '?', which is why the test looks for two '?' bytes; it also needs
                        // at least two characters. If the test passes, the trimmed piece goes to
                        // the UTF-16 step below. If not, nulls are dropped and four characters are
                        // removed from the front.
                        var firstLetterTest = item.Remove(0, 1);
                        var firstLetterTestBytes = Encoding.ASCII.GetBytes(firstLetterTest);
                        if (firstLetterTestBytes[0] == '?' && firstLetterTestBytes[1] == '?')
                        {
                            splitedItem = firstLetterTest;
                        }
                        else
                        {
                            splitedItem = item.Replace("\0", "").Remove(0, 4);
                        }
                       

                    }
					
					// The same '?' test marks UTF-16 text, as a UTF-16BE byte order mark read as
					// two characters would produce. Any other piece is added as it stands.
					var inner = Encoding.ASCII.GetBytes(splitedItem);		//If the item is unicode
					if (inner[0] == '?' && inner[1] == '?')
					{
                        var innerList = new List<byte>();
                        // Drops the two marker bytes and moves byte 2 to the end. This shifts the
                        // big-endian pairs by one so that Encoding.Unicode, which is
                        // little-endian, can read them. After the marker, 00 41 00 42 becomes 41
                        // 00 42 00 and decodes to 'AB'. Any non-ASCII character is already '?' at
                        // this point, because the bytes come from Encoding.ASCII.
                        for (int i = 3; i < inner.Length; i++)
                        {
							innerList.Add(inner[i]);
                        }
                        innerList.Add(inner[2]);
						splitedItem = Encoding.Unicode.GetString(innerList.ToArray());
                        importElement.Options.Add(splitedItem);
                    } 
					else																	//If the item is usual
					{
						importElement.Options.Add(splitedItem);
					}
				}
				
			}
		}

		/// <summary>
		/// Returns the visible text of a field's appearance. The 'N' property gives the appearance
		/// object's ID, the number before its first space. That object's fonts are collected into
		/// document.Fonts, and every content line ending in 'Tj' is read. Hex strings go through
		/// TextConverter with the chosen font, and literal strings are appended as written. Special
		/// results: '' when there is no 'N' value or only a single literal line with no hex text,
		/// and 'xObjectValueIsNull' when the appearance has no 'Tj' line at all.
		/// </summary>
		internal static string XObjectTextFinder(StiPdfImportDocument document, List<StiPdfImportObject> objects, StiPdfImportObject element)
		{
			//Gets the XObject content
			var convertedText = "";
			var sb = new StringBuilder();
			if (!string.IsNullOrEmpty(element.Properties["N"] as string))
			{
				// An 'N' value of '5 0 R' selects object 5. The object must exist, because
				// FontCollector and the loop below read its lines directly.
				var id = int.Parse((element.Properties["N"] as string).Split(' ')[0]);
				var elemForGetText = GetObjById(objects, id);
				var hexString = "";
				var addSpacesBetweenWords = true;
				var stringsToConvert2 = new List<string>();

                // FontCollector runs on the appearance object, so that object's font resources are
                // in document.Fonts before the name lookup below.
                FontCollector(document, objects, elemForGetText);	//Collecting fonts
				// FontNameFinder reads the field's own 'DA' property; without one the call throws.
				var fontName = FontNameFinder(element);				//Getting the font from which the text can be converted
				var fontForText = new StiPdfImportFont();
                // Finds the font named by DA. The loop has no break, so if names repeat the last
                // match wins. The check below treats a null PdfFont as not found.
                foreach (var item in document.Fonts)
				{
					if (item.Name == fontName)
					{
						fontForText = item;
					}
				}
				if (fontForText.PdfFont == null)
				{
					foreach (var item in document.Fonts)
					{
						// Fallback: a collected font is used if its name is also a key with a
						// non-empty value in the appearance object's Properties; again the last
						// match wins.
						if (!string.IsNullOrEmpty(elemForGetText.Properties[item.Name] as string))
						{
							fontForText = item;
						}
					}
				}
                for (int i = 0; i < elemForGetText.StringLines.Count; i++)
				{
					var sLine = elemForGetText.StringLines[i];
					// Only lines whose last two characters are 'Tj' count. The checks at Length -
					// 3 and Length - 4 assume at least four characters, as in '(Hi) Tj'.
					if (sLine.Length > 1 && sLine[sLine.Length - 2] == 'T' && sLine[sLine.Length - 1] == 'j')
					{
						if (sLine[sLine.Length - 3] == ' ' && sLine[sLine.Length - 4] == ')')
						{
							// Literal form '(text) Tj': the first character and the final ') Tj'
							// are cut, so '(Hi) Tj' gives 'Hi', which is appended without
							// decoding. addSpacesBetweenWords records that a literal line was
							// seen, for the test after the loop.
							convertedText = sLine.Remove(sLine.Length - 4, 4).Remove(0, 1);
							addSpacesBetweenWords = false;
							if (convertedText != null)
							{
								sb.Append(convertedText);
							}
                            stringsToConvert2.Add(convertedText);
                        }
                        else
						{
							// Every other Tj line loses its first character and its last three, so
							// '<0041> Tj' gives '0041>'. For a font with four-character codes,
							// TextConverter's fixed-size splitting drops the stray '>' as a short
							// remainder. A null from TextConverter appends nothing.
							convertedText = sLine.Remove(sLine.Length - 3, 3).Remove(0, 1);
                            sb.Append(TextConverter(document, convertedText, fontForText) ?? "");
                            stringsToConvert2.Add(convertedText);
                        }
						// hexString collects the bare hex digits of '<...> Tj' lines, so '<0041>
						// Tj' adds '0041'. It is only tested for emptiness below.
						if (sLine[sLine.Length - 3] == ' ' && sLine[sLine.Length - 4] == '>')
						{
							hexString += sLine.Remove(sLine.Length - 4, 4).Remove(0, 1);
						}
					}
				}
				// When the appearance has exactly one Tj line, that line is a literal string and
				// there is no hex text, an empty string is returned instead of that literal.
				if(stringsToConvert2.Count == 1 && !addSpacesBetweenWords && hexString.Length == 0)
				{
					sb.Clear();
					sb.Append("");
				}
				// With no Tj line at all, the marker string replaces any result, which keeps this
				// case distinct from the empty result above.
				if (stringsToConvert2.Count == 0)
				{
					sb.Clear();
					sb.Append("xObjectValueIsNull");
				}
			}
			return sb.ToString();
		}

		/// <summary>
		/// Adds one StiPdfImportFont to document.Fonts for each new entry of a '/Font' resource
		/// dictionary in the element's lines. A dictionary starts after a '/Font &lt;&lt;' line, or
		/// after a '&lt;&lt;' line that directly follows '/Font', and ends at the next '&gt;&gt;'.
		/// Each line in between, for example '/F1 7 0 R', names a font ('F1') and its font object
		/// (7). For each new name, BaseFont is parsed into a system font and a style is chosen.
		/// Then either a ToUnicode map or an Encoding Differences array is read into
		/// CharEncodingCollection.
		/// </summary>
		internal static void FontCollector(StiPdfImportDocument document, List<StiPdfImportObject> objects, StiPdfImportObject element)	//Collecting all fonts
		{
			bool fontFinderStarted = false;
			for (int i = 0; i < element.StringLines.Count; i++)
			{
				// The '>>' check comes before the collecting step, so the closing line is never
				// read as a font entry. The start checks come after it, so the opening line is
				// skipped as well.
				if (element.StringLines[i] == ">>")
				{
					fontFinderStarted = false;
				}
				if (fontFinderStarted)
				{
					var newFont = new StiPdfImportFont();
					// The first word minus its leading '/' is the resource name, so '/F1 7 0 R'
					// gives 'F1'. FontFinder and XObjectTextFinder match DA font names against
					// this value.
					newFont.Name = element.StringLines[i].Split(' ')[0].Remove(0, 1);	//Font name

					var isThisNewFont = true;
					// Names already in document.Fonts are skipped. A font shared by several
					// appearances is parsed only once, and the first definition found is kept even
					// if a later dictionary maps the same name to another object.
					for (int j = 0; j < document.Fonts.Count; j++)
					{
						if (newFont.Name == document.Fonts[j].Name)
						{
							isThisNewFont = false;
						}
					}
					if (isThisNewFont)		//If it is new font - start of collecting
					{
						// The second word is the font object's ID. GetObjById must find that
						// object, because BaseFont is read from it with no null check.
						var fontObjId = int.Parse(element.StringLines[i].Split(' ')[1]);		//Getting object of the font
						var fontObj = GetObjById(objects, fontObjId);
						string[] fontInformation;
                        // BaseFont may carry a prefix ending in '+'. If it does, the part after
                        // the first '+' is split into pieces. If it does not, Split('+')[1] throws
                        // and the catch splits the whole name instead. Object-stream mode splits
                        // on '-', otherwise the split is on '#'.
                        try
                        {
                            if (document.isObjStreamHere)
                            {
                                fontInformation = (fontObj.Properties["BaseFont"] as string).Split('+')[1].Split('-');		//Getting font
                            }
                            else
                            {
                                fontInformation = (fontObj.Properties["BaseFont"] as string).Split('+')[1].Split('#');		//Getting font
                            }
                        }
                        catch
                        {
							if (document.isObjStreamHere)
							{
								fontInformation = (fontObj.Properties["BaseFont"] as string).Split('-');		//Getting font
							}
							else
							{
								fontInformation = (fontObj.Properties["BaseFont"] as string).Split('#');		//Getting font
							}
						}

						string nameOfFont;
						try
						{
							if (document.isObjStreamHere)
							{
								// The family name is the first piece, cut at any comma, so a
								// BaseFont of 'Name,Bold' (no '+' and no '#') goes through the
								// catch and gives 'Name'.
								nameOfFont = (fontObj.Properties["BaseFont"] as string).Split('+')[1].Split('-')[0].Split(',')[0];	//Parsing the name of the font
							}
							else
							{
								nameOfFont = (fontObj.Properties["BaseFont"] as string).Split('+')[1].Split('#')[0].Split(',')[0];	//Parsing the name of the font
							}
						}
						catch
						{
                            if (document.isObjStreamHere)
                            {
                                nameOfFont = (fontObj.Properties["BaseFont"] as string).Split('-')[0].Split(',')[0];   //Parsing the name of the font
                            }
                            else
                            {
                                nameOfFont = (fontObj.Properties["BaseFont"] as string).Split('#')[0].Split(',')[0];    //Parsing the name of the font
                            }
                        }
						
						// Both branches rebuild the full family name the same way: each later
						// piece loses its first two characters and is appended after a space, and
						// the last piece is also cut at its first comma. In the '#' form this
						// turns '#20' escapes into spaces: 'Big#20Sans#20Serif' splits into 'Big',
						// '20Sans' and '20Serif' and is rebuilt as 'Big Sans Serif'.
						if (document.isObjStreamHere)
						{
							for (int j = 1; j < fontInformation.Length; j++)
							{
								//Getting full font name
								if (j != fontInformation.Length - 1)
								{
									nameOfFont += " " + fontInformation[j].Remove(0, 2);
								}
								else
								{
									nameOfFont += " " + fontInformation[j].Split(',')[0].Remove(0, 2);
								}
							}
                        }
                        else
                        {
                            for (int j = 1; j < fontInformation.Length; j++)
                            {
                                //Getting full font name
                                if (j != fontInformation.Length - 1)
                                {
                                    nameOfFont += " " + fontInformation[j].Remove(0, 2);
                                }
                                else
                                {
                                    nameOfFont += " " + fontInformation[j].Split(',')[0].Remove(0, 2);
                                }
                            }
                        }	
						try
						{
							// new FontFamily throws when no installed family has that name, and
							// the catch then uses a fixed family. Either way the font is 9 pixels
							// and regular; FontFinder later uses only its family and style.
							newFont.PdfFont = new System.Drawing.Font(new System.Drawing.FontFamily(nameOfFont), 9f, FontStyle.Regular, GraphicsUnit.Pixel); //Getting standard font
						}
						catch	//If you can't install desired font
						{
							newFont.PdfFont = new System.Drawing.Font(new System.Drawing.FontFamily("Arial"), 9f, FontStyle.Regular, GraphicsUnit.Pixel); //Getting standard font
                        }
                        var fontParameters = "";
						// Style words: in object-stream mode the whole second piece is used, so
						// 'Name-Bold' gives 'Bold'. Otherwise the text after a comma in the second
						// piece is used or, failing that, the text after a comma in the first
						// piece, so 'Name,Bold' gives 'Bold'. Only the exact words Bold, Italic,
						// It, BoldItalic and BoldIt change the style; any other text keeps
						// Regular.
						if (document.isObjStreamHere && fontInformation.Length > 1)
						{
							fontParameters = fontInformation[1];
                        }
						else if (fontInformation.Length > 1 && fontInformation[1].Split(',').Length > 1)		//Could be Bold, Italic or both
						{
							fontParameters = fontInformation[1].Split(',')[1];
						}
						else if (fontInformation[0].Split(',').Length > 1)
						{
							fontParameters = fontInformation[0].Split(',')[1];
						}
						if (fontParameters == "Bold")
						{
							// new Font(existing, style) keeps the family, size and unit of the
							// existing font and changes only its style.
							newFont.PdfFont = new System.Drawing.Font(newFont.PdfFont, System.Drawing.FontStyle.Bold);
						}
						else if (fontParameters == "Italic" || fontParameters == "It")
						{
							newFont.PdfFont = new System.Drawing.Font(newFont.PdfFont, System.Drawing.FontStyle.Italic);
						}
						else if (fontParameters == "BoldItalic" || fontParameters == "BoldIt")
						{
							newFont.PdfFont = new System.Drawing.Font(newFont.PdfFont, System.Drawing.FontStyle.Bold | FontStyle.Italic);
						}

                        // ToUnicode takes precedence over Encoding; when both exist, only the
                        // ToUnicode map is read. The map is read again from the raw PDF bytes by
                        // object ID through ChangedStreamStringFinder, not from the parsed object.
                        if (!string.IsNullOrEmpty(fontObj.Properties["ToUnicode"] as string))
						{
							// The ToUnicode object ID is the number before the first space of the
							// reference, so '9 0 R' gives 9.
							var unicodeObjId = int.Parse((fontObj.Properties["ToUnicode"] as string).Split(' ')[0]);
							var unicodeObj = GetObjById(objects, unicodeObjId);
							newFont.IsUnicode = true;
							var words = ChangedStreamStringFinder(document.PdfBytes, unicodeObjId);

							foreach (var str in words)
							{
								if (!string.IsNullOrEmpty(str) && str[0] == '<')
								{
									// Lines are matched on a leading '<'. Brackets and line breaks
									// are stripped and the rest is split on spaces, so '<0003>
									// <0041>' maps '0003' to '0041'. Lines that split into any
									// other number of parts, such as lines with three values, are
									// skipped, as is a source code of 'FFFF'. An Add that throws
									// is ignored.
									var st = str.Replace("<", "").Replace(">", "").Replace("\n", "\r").Replace("\r", "");
									var s = st.Split(' ');
									if (s.Length == 2 && s[0] != "FFFF")
									{
										try
										{
											newFont.CharEncodingCollection.Add(s[0], s[1]);
										}
										catch { }
									}
								}
							}
							if (words.Length == 0)
							{
								foreach (var str in unicodeObj.StringLines)
								{
									if (!string.IsNullOrEmpty(str) && str[0] == '<')
									{
										var st = str.Replace("<", "").Replace(">", "");
										var s = st.Split(' ');
										if (s.Length == 2 && s[0] != "FFFF")
										{
											try
											{
												newFont.CharEncodingCollection.Add(s[0], s[1]);
											}
											catch { }
										}
									}
								}
							}
						}
                        else if(!string.IsNullOrEmpty(fontObj.Properties["Encoding"] as string))
                        {
                            // Without ToUnicode, an 'Encoding' reference leads to an object whose
                            // 'Differences' value is read. Trace: '[32 /space/exclam]' splits into
                            // '[32' and '/space/exclam]'. The first word minus '[' parses as the
                            // start code 32. The second word minus its first and last characters,
                            // split on '/', gives 'space' and 'exclam', which are mapped to codes
                            // 32 and 33. If the first word is only '[', the start is read from the
                            // second word instead.
                            var encodObjId = int.Parse((fontObj.Properties["Encoding"] as string).Split(' ')[0]);
                            var encodObj = GetObjById(objects, encodObjId);
                            var stringForParse = encodObj.Properties["Differences"] as string;
                            var splitedst = stringForParse.Split(' ');
                            var start = 0;
                            if (int.TryParse(splitedst[0].Remove(0, 1), out start))
                            {
                                start = int.Parse(splitedst[0].Remove(0, 1));
                            }
                            else
                            {
                                start = int.Parse(splitedst[1]);
                            }
                            var EncodingCollection = splitedst[1].Remove(splitedst[1].Length - 1, 1).Remove(0, 1).Split('/');
							
							// IsWinAnsi marks a font whose CharEncodingCollection is keyed by
							// integer codes; TextConverter then reads the text one character at a
							// time.
							newFont.IsWinAnsi = true;
                            for (int j = 0; j < EncodingCollection.Length; j++)
                            {
                                try
                                {
                                    // Codes run consecutively from start, one per name. An Add
                                    // that throws is skipped and the remaining names keep their
                                    // positions.
                                    newFont.CharEncodingCollection.Add(start + j, EncodingCollection[j]);
                                }
                                catch { }
                            }
                        }			
						// The font is added even when it has neither ToUnicode nor Encoding.
						// Neither flag is set here, so TextConverter returns an empty string for
						// text in that font.
						document.Fonts.Add(newFont);
					}			
				}
				// Both opening forms are recognised: the dictionary opening on the same line as
				// '/Font', or on the line after it. The flag turns on only after the current line
				// has been processed, so the opening line is not read as a font.
				if (element.StringLines[i] == "/Font <<")		//Start of the font definition
				{
					fontFinderStarted = true;
				}
				if (i > 1 && element.StringLines[i] == "<<" && element.StringLines[i - 1] == "/Font")		//Start of the font definition
				{
					fontFinderStarted = true;
				}
			}
		}

		/// <summary>
		/// Takes the first word of 'DA' and drops its first two characters, so '(/Helv 12 Tf 0 g)'
		/// gives 'Helv'. The stored value is thus expected to keep its opening '(' and the name's
		/// '/'. A missing DA makes the call throw.
		/// </summary>
		internal static string FontNameFinder(StiPdfImportObject element)
		{
            return (element.Properties["DA"] as string).Split(' ')[0].Remove(0, 2);  //Parsing the name
		}

		/// <summary>
		/// Decodes a hex text operand with fontForText. A ToUnicode font splits the text into
		/// four-character codes and looks each one up in CharEncodingCollection; the mapped hex
		/// value becomes one char, and codes that map to null are dropped. A Differences font takes
		/// one character at a time and maps its char code to a glyph name. Names longer than one
		/// character become a char through document.StandardCharCollection. A font with neither
		/// flag yields an empty string.
		/// </summary>
		internal static string TextConverter(StiPdfImportDocument document, string text, StiPdfImportFont fontForText)
		{
			//Converting text into the unicode string
			var visibletext = new StringBuilder();
			var textCollection = new List<string>();
			if (fontForText.IsUnicode)
			{
				textCollection = SplitString(text, 4);
			}
			else if(fontForText.IsWinAnsi)
			{
                textCollection = SplitString(text, 1);
            }

            // Because of the count test, a ToUnicode font with an empty map falls through to the
            // next branch. That branch only applies to IsWinAnsi fonts, so the text comes out
            // empty.
            if (fontForText != null && fontForText.CharEncodingCollection != null && fontForText.CharEncodingCollection.Count != 0 && fontForText.IsUnicode)
			{
				foreach (var item in textCollection)
				{
					if (fontForText.CharEncodingCollection[item] != null)
					{
						var test = fontForText.CharEncodingCollection[item].ToString();
						// The mapped value is parsed as hex and cast to one UTF-16 char, so '0041'
						// gives 'A'. A longer value keeps only its low 16 bits: '00660069' gives
						// 'i'. A non-hex value throws, since this branch has no catch.
						var result = int.Parse(test, System.Globalization.NumberStyles.HexNumber);	//Decoding unicode
						var targetChar = (char)result;										//New unicode char
						visibletext.Append(targetChar);
					}
                }
			}
            else if(fontForText.IsWinAnsi)
			{
                foreach (var item in textCollection)
                {
                    try
                    {
                        // The key is the character's numeric code, so a space gives 32. This
                        // matches the integer keys that FontCollector stores from the Differences
                        // array. Without an entry the character itself is kept.
                        int ind = item.ToCharArray()[0];
                        var res = item;
                        if (fontForText.CharEncodingCollection[ind] != null)
                        {
                            res = fontForText.CharEncodingCollection[ind].ToString();
						}
                        // A mapped glyph name longer than one character, such as 'space', is
                        // looked up in document.StandardCharCollection; that value is parsed as
                        // hex and turned into a char. A one-character name is used as the text
                        // directly.
                        if (res.Length > 1)
                        {
                            res = document.StandardCharCollection[res].ToString();
                            var result = int.Parse(res, System.Globalization.NumberStyles.HexNumber);  //Decoding unicode
                            res = ((char)result).ToString();                                        //New unicode char
                        }
                        visibletext.Append(res);
                    }
                    catch
                    {
                        // Any failure in the lookups or the parse keeps the original character, so
                        // an unknown name gives the raw input instead of stopping the conversion.
                        visibletext.Append(item);
                    }

                }
            }

            return visibletext.ToString();
		}

		/// <summary>
		/// Measures text in pixels with GenericTypographic formatting, which leaves out the extra
		/// padding of the default format. The 1 by 1 bitmap only supplies a Graphics, and the
		/// layout width of 10,000,000 keeps the text on one line.
		/// </summary>
		internal static SizeF MeasureSize(string text, Font font)
		{
			using (var bitmap = new Bitmap(1, 1))
			{
				using (var graphics = Graphics.FromImage(bitmap))
				{
					using (var format = new StringFormat(StringFormat.GenericTypographic))
					{
						graphics.PageUnit = GraphicsUnit.Pixel;
						var ask = graphics.MeasureString(text, font, 10000000, format);
						return ask;
					}
				}
			}
		}

		/// <summary>
		/// Cuts str into pieces of exactly 'length' characters and drops any shorter remainder:
		/// Substring throws on it, and the catch then steps one character at a time to the end.
		/// Example: '00410042X' with length 4 gives '0041' and '0042', and 'X' is lost. An empty
		/// string gives an empty list. length must be positive, because with 0 startIndex never
		/// advances.
		/// </summary>
		internal static List<string> SplitString(string str, int length)         //Splits string by the "length" bytes
		{
			var collection = new List<string>();
			var startIndex = 0;
			while (startIndex < str.Length)
			{
				try
				{
					collection.Add(str.Substring(startIndex, length));
					startIndex += length;
				}
				catch
				{
					startIndex += 1;
				}
			}
			return collection;
		}

		/// <summary>
		/// Inflates a zlib-wrapped block. The two-byte zlib header is skipped because DeflateStream
		/// reads raw deflate data only, and the trailing checksum is not verified. Input shorter
		/// than two bytes makes the array size negative and throws, and corrupt data throws from
		/// DeflateStream.
		/// </summary>
		internal static byte[] ImageSMaskDecompress(byte[] input)               //Decompresses zipped info
		{
			var cutInput = new byte[input.Length - 2];
			var output = new MemoryStream();
			Array.Copy(input, 2, cutInput, 0, cutInput.Length);
			using (var zInput = new MemoryStream(cutInput))
			{
				using (var zip = new DeflateStream(zInput, CompressionMode.Decompress))
				{
					zip.CopyTo(output);
				}
			}
			return output.ToArray();
		}

		/// <summary>
		/// Inflates the same way as ImageSMaskDecompress but returns text decoded with
		/// Encoding.Default, which is the system ANSI code page on .NET Framework and UTF-8 on .NET
		/// Core and later. Inputs of zero or one byte return an empty string. Invalid deflate data
		/// throws, and ChangedStreamStringFinder catches that.
		/// </summary>
		internal static string Decompress(byte[] input)                         //Decompresses zipped info
		{
			var res = "";
			if (input.Length > 1)
			{
				var cutInput = new byte[input.Length - 2];
				var output = new MemoryStream();
				Array.Copy(input, 2, cutInput, 0, cutInput.Length);
				using (var zInput = new MemoryStream(cutInput))
				{
					using (var zip = new DeflateStream(zInput, CompressionMode.Decompress))
					{
						zip.CopyTo(output);
					}
				}
				// If inflating gives fewer bytes than the compressed part, the input is decoded as
				// it stands, header bytes included. For example, 100 input bytes that inflate to
				// 60 return the original 100 bytes as text.
				if (output.Length < cutInput.Length)
				{
					res = Encoding.Default.GetString(input);
				}
				else
				{
					res = Encoding.Default.GetString(output.ToArray());
				}
			}
			return res;
		}

		/// <summary>
		/// Sets IsVisible only for the exact flag strings '4' (true) and '6' (false). Any other
		/// value, or a missing one, leaves IsVisible as it was.
		/// </summary>
		internal static void VisibilityFinder(StiPdfImportObject element, StiPdfImportElement importElement)	//Defines  element's visibility
		{
			var visibility = element.Properties["F"] as string;
			if (visibility == "4")
			{
				importElement.IsVisible = true;
			}
			else if(visibility == "6")
			{
				importElement.IsVisible = false;
			}
		}

        /// <summary>
        /// A missing or empty 'Q' sets Left, '1' gives Center and '2' gives Right. Any other
        /// non-empty value, including '0', leaves the alignment as it was.
        /// </summary>
        internal static void TextAlignmentFinder(StiPdfImportObject element, StiPdfImportElement importElement)     //Gets horizontal text alignment
        {
            if (string.IsNullOrEmpty(element.Properties["Q"] as string))
            {
                importElement.TextHorizontalAlignment = StiHorizontalAlignment.Left;
            }
            else
            {
                var alignment = element.Properties["Q"] as string;
                if (alignment == "1")
                {
                    importElement.TextHorizontalAlignment = StiHorizontalAlignment.Center;
                }
                else if (alignment == "2")
                {
                    importElement.TextHorizontalAlignment = StiHorizontalAlignment.Right;
                }
            }
        }

        /// <summary>
        /// The name goes through TextStringDecoder, so both a plain literal and one marked as
        /// UTF-16 end up as ordinary strings without the outer parentheses.
        /// </summary>
        internal static void NameFinder(StiPdfImportObject element, StiPdfImportElement importElement)					//Defines  element's name
		{
			if (element.Properties["T"] != null)
			{
                importElement.Name = TextStringDecoder(element.Properties["T"] as string);
            }			
		}

		/// <summary>
		/// Strips one pair of outer parentheses, then decodes UTF-16BE when the text starts with
		/// the two characters U+00FE U+00FF. Backslash escapes inside the string are left as they
		/// are. Text without the marker is returned unchanged, with no remapping of its characters.
		/// </summary>
		internal static string TextStringDecoder(string text)		//Decodes a text string: (UTF-16BE with its byte order mark) or (PDFDocEncoding)
		{
			if (text.Length > 1 && text[0] == '(' && text[text.Length - 1] == ')')
				text = text.Substring(1, text.Length - 2);
			// ISO-8859-1 maps U+0000 to U+00FF one-to-one onto bytes, so each char turns back into
			// the byte it stood for, and the bytes after the marker are read as big-endian UTF-16.
			// Example: U+00FE U+00FF U+0000 U+0041 gives the bytes 00 41 and the string 'A'.
			if (text.Length > 1 && text[0] == '\u00FE' && text[1] == '\u00FF')
				return Encoding.BigEndianUnicode.GetString(Encoding.GetEncoding("ISO-8859-1").GetBytes(text.Substring(2)));
			return text;
		}

		/// <summary>
		/// Same pattern as NameFinder, applied to 'TU': a non-null value is decoded by
		/// TextStringDecoder and stored as the tooltip.
		/// </summary>
		internal static void TooltipFinder(StiPdfImportObject element, StiPdfImportElement importElement)   //Defines  element's tooltip
		{
			if (element.Properties["TU"] != null)
			{
				importElement.Tooltip = TextStringDecoder(element.Properties["TU"] as string);
			}
		}

		/// <summary>
		/// Reads fill-colour numbers from 'DA'. Three characters are cut from the end and two from
		/// the front, the rest is split on spaces, and the words from index 3 up to the
		/// second-to-last are parsed. Trace: '(/Helv 0 Tf 1 0 0 rg)' becomes 'Helv 0 Tf 1 0 0 ',
		/// which splits into 'Helv', '0', 'Tf', '1', '0', '0' and ''. So 1, 0 and 0 are added, and
		/// the trailing empty word is why the loop stops one short. For '(/Helv 0 Tf 0 g)' only
		/// four words remain and nothing is added.
		/// </summary>
		internal static void ForegroundFinder(StiPdfImportObject element, StiPdfImportElement importElement)
		{
			//Defines  element's foreground
			if (!string.IsNullOrEmpty(element.Properties["DA"] as string))
			{
                var a = (element.Properties["DA"] as string).Remove((element.Properties["DA"] as string).Length - 3, 3).Remove(0, 2).Split(' ');
				
				try
				{
					// The catch sits outside the loop, so the first word that fails to parse ends
					// the reading and keeps the values already added. A DA shorter than five
					// characters makes Remove throw before the try, and that is not caught.
					for (int i = 3; i < a.Length - 1; i++)
					{
						importElement.ARGBForeground.Add(double.Parse(a[i], CultureInfo.InvariantCulture));
					}
				}
				catch { }
			}
		}

		/// <summary>
		/// Uses the same trimming as ForegroundFinder (three characters off the end, two off the
		/// front), but every remaining word is parsed and added to ARGBBackground. Parsing stops at
		/// the first word that is not a number, such as an empty word left by a double space, and
		/// keeps what was added so far.
		/// </summary>
		internal static void BackgroundFinder(StiPdfImportObject element, StiPdfImportElement importElement)
		{
			//Defines  element's background
			if (!string.IsNullOrEmpty(element.Properties["BG"] as string))
			{
				var a = (element.Properties["BG"] as string).Remove((element.Properties["BG"] as string).Length - 3, 3).Remove(0, 2).Split(' ');
				
				try
				{
					for (int i = 0; i < a.Length; i++)
					{
						importElement.ARGBBackground.Add(double.Parse(a[i], CultureInfo.InvariantCulture));
					}
				}
				catch { }
			}		
		}

		/// <summary>
		/// Reads the border colour from 'BC', with the same trimming and the same stop at the first
		/// failed parse as BackgroundFinder.
		/// </summary>
		internal static void BorderColorFinder(StiPdfImportObject element, StiPdfImportElement importElement)				//Defines  element's brder color
		{
			if (!string.IsNullOrEmpty(element.Properties["BC"] as string))
			{
				var a = (element.Properties["BC"] as string).Remove((element.Properties["BC"] as string).Length - 3, 3).Remove(0, 2).Split(' ');				
				try
				{
					for (int i = 0; i < a.Length; i++)
					{
						importElement.ARGBBorderColor.Add(double.Parse(a[i], CultureInfo.InvariantCulture));
					}
				}
				catch { }
			}
		}

		/// <summary>
		/// A missing 'W' gives Thin, '2' gives Normal and '3' gives Thick. Other values such as '1'
		/// leave BorderThickness as it was. The comparison is on exact text, so '2.0' does not
		/// match.
		/// </summary>
		internal static void BorderWeightFinder(StiPdfImportObject element, StiPdfImportElement importElement)				//Defines  element's border weight
		{
			if (!string.IsNullOrEmpty(element.Properties["W"] as string))
			{			
				var s = element.Properties["W"] as string;
				if (s == "2")
				{
					importElement.BorderThickness = StiLineWeight.Normal;
				}
				else if (s == "3")
				{
					importElement.BorderThickness = StiLineWeight.Thick;
				}
			}
			else
			{
				importElement.BorderThickness = StiLineWeight.Thin;
			}
		}

		/// <summary>
		/// Converts 'Rect', two corners, into X, Y, Width and Height using invariant-culture
		/// decimals. Width and Height are the second corner minus the first, so '[ 10 20 110 40 ]'
		/// gives X 10, Y 20, Width 100 and Height 20. Y is kept in the units and direction written
		/// in the PDF.
		/// </summary>
		internal static void GeometryFinder(StiPdfImportObject element, StiPdfImportElement importElement)
		{
			if (!string.IsNullOrEmpty(element.Properties["Rect"] as string))
			{
				var arr = (element.Properties["Rect"] as string).Split(' ');
				// Two layouts are accepted: '[' as a separate word followed by four numbers, or
				// brackets glued to the first and last numbers, as in '[10 20 110 40]'. A value
				// with fewer than four words makes the indexing throw.
				if (arr[0].ToString() == "[" && arr.Length > 4)
				{					
					importElement.Geometry.X = decimal.Parse(arr[1].ToString(), CultureInfo.InvariantCulture);
					importElement.Geometry.Y = decimal.Parse(arr[2].ToString(), CultureInfo.InvariantCulture);
					importElement.Geometry.Width = decimal.Parse(arr[3].ToString(), CultureInfo.InvariantCulture) - importElement.Geometry.X;
					importElement.Geometry.Height = decimal.Parse(arr[4].ToString(), CultureInfo.InvariantCulture) - importElement.Geometry.Y;
				}
				else
				{					
					// Replace removes only the '[' on the first word and the ']' on the last, so
					// '[10' and '40]' parse as 10 and 40.
					importElement.Geometry.X = decimal.Parse(arr[0].ToString().Replace("[", ""), CultureInfo.InvariantCulture);
					importElement.Geometry.Y = decimal.Parse(arr[1].ToString(), CultureInfo.InvariantCulture);
					importElement.Geometry.Width = decimal.Parse(arr[2].ToString(), CultureInfo.InvariantCulture) - importElement.Geometry.X;
					importElement.Geometry.Height = decimal.Parse(arr[3].ToString().Replace("]", ""), CultureInfo.InvariantCulture) - importElement.Geometry.Y;
				}
			}			
		}

		/// <summary>
		/// Sets importElement.Font from 'DA'. The name is read as in FontNameFinder and the size is
		/// the second word, so '(/Helv 12 Tf 0 g)' asks for size 12. A name found in document.Fonts
		/// supplies that font's family and style at that size; otherwise the default is kept. The
		/// three-argument Font constructor measures size in points, whereas the default is set in
		/// pixels. A size of 0 makes the constructor throw, because a font size must be positive.
		/// </summary>
		internal static void FontFinder(StiPdfImportDocument document, StiPdfImportObject element, StiPdfImportElement importElement)
		{
			if (!string.IsNullOrEmpty(element.Properties["DA"] as string))
			{
				//element font is set up here
				var name = (element.Properties["DA"] as string).Split(' ')[0].Remove(0, 2);
				// The default is created before the loop and replaced only on a match, so an
				// unknown DA name still leaves a usable font.
				Font newFont = new Font(new FontFamily("Segoe UI"), 9f, FontStyle.Regular, GraphicsUnit.Pixel);
                foreach (var item in document.Fonts)
				{
					if (item.Name == name)
					{
						 // There is no break, so the last matching font wins. Names added by
						 // FontCollector are unique, so at most one of those can match.
						 newFont = new Font(item.PdfFont.FontFamily, float.Parse((element.Properties["DA"] as string).Split(' ')[1], CultureInfo.InvariantCulture), item.PdfFont.Style);											
					}
				}
				importElement.Font = newFont;
			}
		}

		/// <summary>
		/// List.Find returns the first object with that ID, or null when none has it; if IDs
		/// repeat, later objects are never returned.
		/// </summary>
		internal static StiPdfImportObject GetObjById(List<StiPdfImportObject> objects, int id)		//Finds object by id
		{
			return objects.Find(obj => obj.ID == id );
		}

		/// <summary>
		/// Same first-match rule, applied to Type; ObjectCreator sets Type to 'xref' on
		/// cross-reference objects.
		/// </summary>
		internal static StiPdfImportObject GetObjByType(List<StiPdfImportObject> objects, string type)		//Finds object by type
		{
			return objects.Find(obj => obj.Type == type);
		}

		/// <summary>
		/// Alpha is cast straight to a byte, so it is expected on a 0 to 255 scale. Red, green and
		/// blue are fractions from 0 to 1, scaled by 255 and rounded by adding 0.5 before
		/// truncation: 0.5 gives 128 and 1 gives 255.
		/// </summary>
		internal static Color BuildColor(double Alpha, double red, double green, double blue)				//Makes color
		{
			return Color.FromArgb((byte)Alpha, (byte)(red * 255 + 0.5), (byte)(green * 255 + 0.5), (byte)(blue * 255 + 0.5));
		}

		/// <summary>
		/// Same rounding with alpha fixed at 255, so (0.2, 0.4, 0.6) gives 51, 102 and 153.
		/// </summary>
		internal static Color BuildColor(double red, double green, double blue)								//Makes color
		{
			return Color.FromArgb(255, (byte)(red * 255 + 0.5), (byte)(green * 255 + 0.5), (byte)(blue * 255 + 0.5));
		}

		/// <summary>
		/// Copies the first stream body found between two byte offsets of the raw PDF. Collection
		/// starts at the first byte of a six-byte start pattern and stops at a nine-byte end
		/// pattern. It never restarts, because endStream stays true. The leading pattern bytes plus
		/// one or two bytes after them are then removed, and a final pair 13, 10 is trimmed. The
		/// pattern checks read up to eight bytes past i, so pdfBytes must extend that far beyond
		/// objectEndByte - 1. A run shorter than eight bytes makes the trimming throw.
		/// </summary>
		internal static List<byte> StreamCollector(int objectStartByte, int objectEndByte, byte[] pdfBytes)
		{
			//Collects the stream
			var list = new List<byte>();
			var startStream = false;
			var endStream = false;
			// The range is half-open: objectEndByte itself is never tested as a start position.
			for (int i = objectStartByte; i < objectEndByte; i++)
			{
				if (pdfBytes[i] == 115 && pdfBytes[i + 1] == 116 && pdfBytes[i + 2] == 114 && pdfBytes[i + 3] == 101 && pdfBytes[i + 4] == 97 && pdfBytes[i + 5] == 109)
				{
					startStream = true;
				}
				if (pdfBytes[i] == 101 && pdfBytes[i + 1] == 110 && pdfBytes[i + 2] == 100 && pdfBytes[i + 3] == 115 && pdfBytes[i + 4] == 116 && pdfBytes[i + 5] == 114 && pdfBytes[i + 6] == 101 && pdfBytes[i + 7] == 97 && pdfBytes[i + 8] == 109)
				{
					startStream = false;
					endStream = true;
				}
				if (startStream && !endStream)
				{
					list.Add(pdfBytes[i]);
				}
			}
			// The run begins with the six pattern bytes, so bytes 6 and 7 are the first two after
			// them. If they are 13 and 10, eight bytes are cut; otherwise seven.
			if (list[6] == 13 && list[7] == 10)	//For cutting of stream regardless of the "Stream" definition length 
			{
				list.RemoveRange(0, 8);
			}
			else
			{
				list.RemoveRange(0, 7);
            }
            // Removes one trailing 13, 10 pair only; any other final bytes stay part of the body.
            if (list[list.Count - 2] == 13 && list[list.Count - 1] == 10)
            {
                list.RemoveRange(list.Count - 2, 2);
            }

            return list;
		}

        /// <summary>
        /// Returns the index of the last page whose ElementsIndexCollection lists the element's ID.
        /// The result is 0 both for page 0 and when no page lists the element, so those two cases
        /// look the same.
        /// </summary>
        internal static int ParentPageIndex(StiPdfImportDocument document, StiPdfImportObject element)		//Detects parent page index
        {
			var pageIndex = 0;
			for (int i = 0; i < document.Pages.Count; i++)
			{
				foreach (var objectIndex in document.Pages[i].ElementsIndexCollection)
				{
					if (element.ID == objectIndex)
					{
						pageIndex = i;
					}
				}
			}
			return pageIndex;
		}

		internal static int IndexOfSerchigBytes(byte[] arrayToSearchThrough, byte[] patternToFind, bool notAfterDigit = false)				//Finds position of the patterntofind array; with notAfterDigit, one not preceded by a digit ("5 0 obj" not in "15 0 obj")
		{
			if (patternToFind.Length > arrayToSearchThrough.Length)
			{
				return -1;
			}
			// At each start position the pattern is compared byte by byte, breaking at the first
			// mismatch, and the first full match is returned. The work grows with the array length
			// times the pattern length.
			for (int i = 0; i < arrayToSearchThrough.Length - patternToFind.Length; i++)
			{
				// Only the single byte before the candidate is examined. '5 0 obj' after a space,
				// after a line break or at offset 0 still matches.
				if (notAfterDigit && i > 0 && arrayToSearchThrough[i - 1] >= '0' && arrayToSearchThrough[i - 1] <= '9')
				{
					continue;
				}
				bool found = true;
				for (int j = 0; j < patternToFind.Length; j++)
				{
					if (arrayToSearchThrough[i + j] != patternToFind[j])
					{
						found = false;
						break;
					}
				}
				if (found)
				{
					return i;
				}
			}
			return -1;
		}

		/// <summary>
		/// Returns the lines of the stream that belongs to object '{objectID} 0 obj', read straight
		/// from the raw PDF bytes. Only headers with generation 0 are matched. After the header,
		/// 'stream' and 'endstream' are searched for, the bytes between them are inflated when
		/// possible, and the text is split on '\n'. When the header is missing or nothing is
		/// extracted, the result is a one-element array holding an empty string, never an empty
		/// array.
		/// </summary>
		internal static string[] ChangedStreamStringFinder(byte[] pdfBytes, int objectID)
        {
			//finding streams for unicode fonts
            var typeDef = $"{objectID} 0 obj";
            var typeDefBytes = Encoding.ASCII.GetBytes(typeDef);
			var str = "";
            var position = IndexOfSerchigBytes(pdfBytes, typeDefBytes, true);				//Finding object definition position
            if (position != -1 &&  position < pdfBytes.Length)
            {
                var fromTypeToEnd = new List<byte>();								//List with all information from definition to endobj
                var resultInBytes = new List<byte>();								//List with cutted stream
                // The copy runs from the header to the end of the file, so both searches below
                // return offsets counted from the header.
                for (int i = position; i < pdfBytes.Length; i++)
                {
                    fromTypeToEnd.Add(pdfBytes[i]);
                }
                var startOfStream = Encoding.ASCII.GetBytes("stream");
				var position2 = IndexOfSerchigBytes(fromTypeToEnd.ToArray(), startOfStream);       //Finding the start of the stream position

				var endOfStream = Encoding.ASCII.GetBytes("endstream");
				var position3 = IndexOfSerchigBytes(fromTypeToEnd.ToArray(), endOfStream);       //Finding the end of the stream position

				// If either marker is absent, nothing is extracted and Decompress receives an
				// empty array, which gives an empty string.
				if (position2 != -1 && position3 != -1)
				{
					for (int i = 0; i < fromTypeToEnd.Count; i++)
					{
						// Keeps the bytes from position2 + 8 through position3 - 3. The six
						// letters of 'stream' and the two bytes after them are skipped, as are the
						// two bytes before 'endstream'. Example: with 'stream' at 40 and
						// 'endstream' at 140, bytes 48 to 137 are kept, 90 in all.
						if (i > position2 + 7 && i < position3 - 2)
						{
							resultInBytes.Add(fromTypeToEnd[i]);
						}
					}
				}
				try
				{						
					// Decompress returns the raw bytes as text when inflation yields less than the
					// input, and throws on data that is not deflate. The catch then decodes the
					// extracted bytes without inflating them.
					str = Decompress(resultInBytes.ToArray());
                }
				catch
				{
					str = Encoding.Default.GetString(resultInBytes.ToArray());					
					
				}
            }
			// Splits on '\n' only, so CR LF endings leave a trailing carriage return on each line;
			// FontCollector removes line breaks from each entry before splitting it.
			var strings = str.Split('\n');
			return strings;
        }

		#endregion

		/// <summary>
		/// Table of glyph names. Each entry is four hexadecimal digits followed by a name, so
		/// '0041A' pairs 0041 with 'A'. The names vary in length and can contain digits and capital
		/// letters, so only the fixed four-character prefix marks where the code ends and the name
		/// begins.
		/// </summary>
		internal static string[] StandardFontCharsNames = new string[] {
        "0001controlSTX"
       , "0002controlSOT"
       , "0003controlETX"
       , "0004controlEOT"
       , "0005controlENQ"
       , "0006controlACK"
       , "0007controlBEL"
       , "0008controlBS"
       , "0009controlHT"
       , "000AcontrolLF"
       , "000BcontrolVT"
       , "000CcontrolFF"
       , "000DcontrolCR"
       , "000EcontrolSO"
       , "000FcontrolSI"
       , "0010controlDLE"
       , "0011controlDC1"
       , "0012controlDC2"
       , "0013controlDC3"
       , "0014controlDC4"
       , "0015controlNAK"
       , "0016controlSYN"
       , "0017controlETB"
       , "0018controlCAN"
       , "0019controlEM"
       , "001AcontrolSUB"
       , "001BcontrolESC"
       , "001CcontrolFS"
       , "001DcontrolGS"
       , "001EcontrolRS"
       , "001FcontrolUS"
       , "0020space"
       , "0021exclam"
       , "0022quotedbl"
       , "0023numbersign"
       , "0024dollar"
       , "0025percent"
       , "0026ampersand"
       , "0027quotesingle"
       , "0028parenleft"
       , "0029parenright"
       , "002Aasterisk"
       , "002Bplus"
       , "002Ccomma"
       , "002Dhyphen"
       , "002Eperiod"
       , "002Fslash"
       , "0030zero"
       , "0031one"
       , "0032two"
       , "0033three"
       , "0034four"
       , "0035five"
       , "0036six"
       , "0037seven"
       , "0038eight"
       , "0039nine"
       , "003Acolon"
       , "003Bsemicolon"
       , "003Cless"
       , "003Dequal"
       , "003Egreater"
       , "003Fquestion"
       , "0040at"
       , "0041A"
       , "0042B"
       , "0043C"
       , "0044D"
       , "0045E"
       , "0046F"
       , "0047G"
       , "0048H"
       , "0049I"
       , "004AJ"
       , "004BK"
       , "004CL"
       , "004DM"
       , "004EN"
       , "004FO"
       , "0050P"
       , "0051Q"
       , "0052R"
       , "0053S"
       , "0054T"
       , "0055U"
       , "0056V"
       , "0057W"
       , "0058X"
       , "0059Y"
       , "005AZ"
       , "005Bbracketleft"
       , "005Cbackslash"
       , "005Dbracketright"
       , "005Easciicircum"
       , "005Funderscore"
       , "0060grave"
       , "0061a"
       , "0062b"
       , "0063c"
       , "0064d"
       , "0065e"
       , "0066f"
       , "0067g"
       , "0068h"
       , "0069i"
       , "006Aj"
       , "006Bk"
       , "006Cl"
       , "006Dm"
       , "006En"
       , "006Fo"
       , "0070p"
       , "0071q"
       , "0072r"
       , "0073s"
       , "0074t"
       , "0075u"
       , "0076v"
       , "0077w"
       , "0078x"
       , "0079y"
       , "007Az"
       , "007Bbraceleft"
       , "007Cbar"
       , "007Dbraceright"
       , "007Easciitilde"
       , "007FcontrolDEL"
       , "00A0nbspace"
       , "00A1exclamdown"
       , "00A2cent"
       , "00A3sterling"
       , "00A4currency"
       , "00A5yen"
       , "00A6brokenbar"
       , "00A7section"
       , "00A8dieresis"
       , "00A9copyright"
       , "00AAordfeminine"
       , "00ABguillemotleft"
       , "00AClogicalnot"
       , "00ADsofthyphen"
       , "00AEregistered"
       , "00AFmacron"
       , "00B0degree"
       , "00B1plusminus"
       , "00B2twosuperior"
       , "00B3threesuperior"
       , "00B4acute"
       , "00B5mu"
       , "00B6paragraph"
       , "00B7periodcentered"
       , "00B8cedilla"
       , "00B9onesuperior"
       , "00BAordmasculine"
       , "00BBguillemotright"
       , "00BConequarter"
       , "00BDonehalf"
       , "00BEthreequarters"
       , "00BFquestiondown"
       , "00C0Agrave"
       , "00C1Aacute"
       , "00C2Acircumflex"
       , "00C3Atilde"
       , "00C4Adieresis"
       , "00C5Aring"
       , "00C6AE"
       , "00C7Ccedilla"
       , "00C8Egrave"
       , "00C9Eacute"
       , "00CAEcircumflex"
       , "00CBEdieresis"
       , "00CCIgrave"
       , "00CDIacute"
       , "00CEIcircumflex"
       , "00CFIdieresis"
       , "00D0Eth"
       , "00D1Ntilde"
       , "00D2Ograve"
       , "00D3Oacute"
       , "00D4Ocircumflex"
       , "00D5Otilde"
       , "00D6Odieresis"
       , "00D7multiply"
       , "00D8Oslash"
       , "00D9Ugrave"
       , "00DAUacute"
       , "00DBUcircumflex"
       , "00DCUdieresis"
       , "00DDYacute"
       , "00DEThorn"
       , "00DFgermandbls"
       , "00E0agrave"
       , "00E1aacute"
       , "00E2acircumflex"
       , "00E3atilde"
       , "00E4adieresis"
       , "00E5aring"
       , "00E6ae"
       , "00E7ccedilla"
       , "00E8egrave"
       , "00E9eacute"
       , "00EAecircumflex"
       , "00EBedieresis"
       , "00ECigrave"
       , "00EDiacute"
       , "00EEicircumflex"
       , "00EFidieresis"
       , "00F0eth"
       , "00F1ntilde"
       , "00F2ograve"
       , "00F3oacute"
       , "00F4ocircumflex"
       , "00F5otilde"
       , "00F6odieresis"
       , "00F7divide"
       , "00F8oslash"
       , "00F9ugrave"
       , "00FAuacute"
       , "00FBucircumflex"
       , "00FCudieresis"
       , "00FDyacute"
       , "00FEthorn"
       , "00FFydieresis"
       , "0100Amacron"
       , "0101amacron"
       , "0102Abreve"
       , "0103abreve"
       , "0104Aogonek"
       , "0105aogonek"
       , "0106Cacute"
       , "0107cacute"
       , "0108Ccircumflex"
       , "0109ccircumflex"
       , "010ACdotaccent"
       , "010Bcdotaccent"
       , "010CCcaron"
       , "010Dccaron"
       , "010EDcaron"
       , "010Fdcaron"
       , "0110Dcroat"
       , "0111dcroat"
       , "0112Emacron"
       , "0113emacron"
       , "0114Ebreve"
       , "0115ebreve"
       , "0116Edotaccent"
       , "0117edotaccent"
       , "0118Eogonek"
       , "0119eogonek"
       , "011AEcaron"
       , "011Becaron"
       , "011CGcircumflex"
       , "011Dgcircumflex"
       , "011EGbreve"
       , "011Fgbreve"
       , "0120Gdotaccent"
       , "0121gdotaccent"
       , "0122Gcommaaccent"
       , "0123gcommaaccent"
       , "0124Hcircumflex"
       , "0125hcircumflex"
       , "0126Hbar"
       , "0127hbar"
       , "0128Itilde"
       , "0129itilde"
       , "012AImacron"
       , "012Bimacron"
       , "012CIbreve"
       , "012Dibreve"
       , "012EIogonek"
       , "012Fiogonek"
       , "0130Idotaccent"
       , "0131dotlessi"
       , "0132IJ"
       , "0133ij"
       , "0134Jcircumflex"
       , "0135jcircumflex"
       , "0136Kcommaaccent"
       , "0137kcommaaccent"
       , "0138kgreenlandic"
       , "0139Lacute"
       , "013Alacute"
       , "013BLcommaaccent"
       , "013Clcommaaccent"
       , "013DLcaron"
       , "013Elcaron"
       , "013FLdot"
       , "0140ldot"
       , "0141Lslash"
       , "0142lslash"
       , "0143Nacute"
       , "0144nacute"
       , "0145Ncommaaccent"
       , "0146ncommaaccent"
       , "0147Ncaron"
       , "0148ncaron"
       , "0149napostrophe"
       , "014AEng"
       , "014Beng"
       , "014COmacron"
       , "014Domacron"
       , "014EObreve"
       , "014Fobreve"
       , "0150Ohungarumlaut"
       , "0151ohungarumlaut"
       , "0152OE"
       , "0153oe"
       , "0154Racute"
       , "0155racute"
       , "0156Rcommaaccent"
       , "0157rcommaaccent"
       , "0158Rcaron"
       , "0159rcaron"
       , "015ASacute"
       , "015Bsacute"
       , "015CScircumflex"
       , "015Dscircumflex"
       , "015EScedilla"
       , "015Fscedilla"
       , "0160Scaron"
       , "0161scaron"
       , "0162Tcommaaccent"
       , "0163tcommaaccent"
       , "0164Tcaron"
       , "0165tcaron"
       , "0166Tbar"
       , "0167tbar"
       , "0168Utilde"
       , "0169utilde"
       , "016AUmacron"
       , "016Bumacron"
       , "016CUbreve"
       , "016Dubreve"
       , "016EUring"
       , "016Furing"
       , "0170Uhungarumlaut"
       , "0171uhungarumlaut"
       , "0172Uogonek"
       , "0173uogonek"
       , "0174Wcircumflex"
       , "0175wcircumflex"
       , "0176Ycircumflex"
       , "0177ycircumflex"
       , "0178Ydieresis"
       , "0179Zacute"
       , "017Azacute"
       , "017BZdotaccent"
       , "017Czdotaccent"
       , "017DZcaron"
       , "017Ezcaron"
       , "017Flongs"
       , "0180bstroke"
       , "0181Bhook"
       , "0182Btopbar"
       , "0183btopbar"
       , "0184Tonesix"
       , "0185tonesix"
       , "0186Oopen"
       , "0187Chook"
       , "0188chook"
       , "0189Dafrican"
       , "018ADhook"
       , "018BDtopbar"
       , "018Cdtopbar"
       , "018Ddeltaturned"
       , "018EEreversed"
       , "018FSchwa"
       , "0190Eopen"
       , "0191Fhook"
       , "0192florin"
       , "0193Ghook"
       , "0194Gammaafrican"
       , "0195hv"
       , "0196Iotaafrican"
       , "0197Istroke"
       , "0198Khook"
       , "0199khook"
       , "019Albar"
       , "019Blambdastroke"
       , "019CMturned"
       , "019DNhookleft"
       , "019Enlegrightlong"
       , "019FOcenteredtilde"
       , "01A0Ohorn"
       , "01A1ohorn"
       , "01A2Oi"
       , "01A3oi"
       , "01A4Phook"
       , "01A5phook"
       , "01A6yr"
       , "01A7Tonetwo"
       , "01A8tonetwo"
       , "01A9Esh"
       , "01AAeshreversedloop"
       , "01ABtpalatalhook"
       , "01ACThook"
       , "01ADthook"
       , "01AETretroflexhook"
       , "01AFUhorn"
       , "01B0uhorn"
       , "01B1Upsilonafrican"
       , "01B2Vhook"
       , "01B3Yhook"
       , "01B4yhook"
       , "01B5Zstroke"
       , "01B6zstroke"
       , "01B7Ezh"
       , "01B8Ezhreversed"
       , "01B9ezhreversed"
       , "01BAezhtail"
       , "01BBtwostroke"
       , "01BCTonefive"
       , "01BDtonefive"
       , "01BEglottalinvertedstroke"
       , "01BFwynn"
       , "01C0clickdental"
       , "01C1clicklateral"
       , "01C2clickalveolar"
       , "01C3clickretroflex"
       , "01C4DZcaron"
       , "01C5Dzcaron"
       , "01C6dzcaron"
       , "01C7LJ"
       , "01C8Lj"
       , "01C9lj"
       , "01CANJ"
       , "01CBNj"
       , "01CCnj"
       , "01CDAcaron"
       , "01CEacaron"
       , "01CFIcaron"
       , "01D0icaron"
       , "01D1Ocaron"
       , "01D2ocaron"
       , "01D3Ucaron"
       , "01D4ucaron"
       , "01D5Udieresismacron"
       , "01D6udieresismacron"
       , "01D7Udieresisacute"
       , "01D8udieresisacute"
       , "01D9Udieresiscaron"
       , "01DAudieresiscaron"
       , "01DBUdieresisgrave"
       , "01DCudieresisgrave"
       , "01DDeturned"
       , "01DEAdieresismacron"
       , "01DFadieresismacron"
       , "01E0Adotmacron"
       , "01E1adotmacron"
       , "01E2AEmacron"
       , "01E3aemacron"
       , "01E4Gstroke"
       , "01E5gstroke"
       , "01E6Gcaron"
       , "01E7gcaron"
       , "01E8Kcaron"
       , "01E9kcaron"
       , "01EAOogonek"
       , "01EBoogonek"
       , "01ECOogonekmacron"
       , "01EDoogonekmacron"
       , "01EEEzhcaron"
       , "01EFezhcaron"
       , "01F0jcaron"
       , "01F1DZ"
       , "01F2Dz"
       , "01F3dz"
       , "01F4Gacute"
       , "01F5gacute"
       , "01FAAringacute"
       , "01FBaringacute"
       , "01FCAEacute"
       , "01FDaeacute"
       , "01FEOslashacute"
       , "01FFoslashacute"
       , "0200Adblgrave"
       , "0201adblgrave"
       , "0202Ainvertedbreve"
       , "0203ainvertedbreve"
       , "0204Edblgrave"
       , "0205edblgrave"
       , "0206Einvertedbreve"
       , "0207einvertedbreve"
       , "0208Idblgrave"
       , "0209idblgrave"
       , "020AIinvertedbreve"
       , "020Biinvertedbreve"
       , "020COdblgrave"
       , "020Dodblgrave"
       , "020EOinvertedbreve"
       , "020Foinvertedbreve"
       , "0210Rdblgrave"
       , "0211rdblgrave"
       , "0212Rinvertedbreve"
       , "0213rinvertedbreve"
       , "0214Udblgrave"
       , "0215udblgrave"
       , "0216Uinvertedbreve"
       , "0217uinvertedbreve"
       , "0218Scommaaccent"
       , "0219scommaaccent"
       , "0250aturned"
       , "0251ascript"
       , "0252ascriptturned"
       , "0253bhook"
       , "0254oopen"
       , "0255ccurl"
       , "0256dtail"
       , "0257dhook"
       , "0258ereversed"
       , "0259schwa"
       , "025Aschwahook"
       , "025Beopen"
       , "025Ceopenreversed"
       , "025Deopenreversedhook"
       , "025Eeopenreversedclosed"
       , "025Fjdotlessstroke"
       , "0260ghook"
       , "0261gscript"
       , "0263gammalatinsmall"
       , "0264ramshorn"
       , "0265hturned"
       , "0266hhook"
       , "0267henghook"
       , "0268istroke"
       , "0269iotalatin"
       , "026Blmiddletilde"
       , "026Clbelt"
       , "026Dlhookretroflex"
       , "026Elezh"
       , "026Fmturned"
       , "0270mlonglegturned"
       , "0271mhook"
       , "0272nhookleft"
       , "0273nhookretroflex"
       , "0275obarred"
       , "0277omegalatinclosed"
       , "0278philatin"
       , "0279rturned"
       , "027Arlonglegturned"
       , "027Brhookturned"
       , "027Crlongleg"
       , "027Drhook"
       , "027Erfishhook"
       , "027Frfishhookreversed"
       , "0281Rsmallinverted"
       , "0282shook"
       , "0283esh"
       , "0284dotlessjstrokehook"
       , "0285eshsquatreversed"
       , "0286eshcurl"
       , "0287tturned"
       , "0288tretroflexhook"
       , "0289ubar"
       , "028Aupsilonlatin"
       , "028Bvhook"
       , "028Cvturned"
       , "028Dwturned"
       , "028Eyturned"
       , "0290zretroflexhook"
       , "0291zcurl"
       , "0292ezh"
       , "0293ezhcurl"
       , "0294glottalstop"
       , "0295glottalstopreversed"
       , "0296glottalstopinverted"
       , "0297cstretched"
       , "0298bilabialclick"
       , "029Aeopenclosed"
       , "029BGsmallhook"
       , "029Djcrossedtail"
       , "029Ekturned"
       , "02A0qhook"
       , "02A1glottalstopstroke"
       , "02A2glottalstopstrokereversed"
       , "02A3dzaltone"
       , "02A4dezh"
       , "02A5dzcurl"
       , "02A6ts"
       , "02A7tesh"
       , "02A8tccurl"
       , "02B0hsuperior"
       , "02B1hhooksuperior"
       , "02B2jsuperior"
       , "02B4rturnedsuperior"
       , "02B5rhookturnedsuperior"
       , "02B6Rsmallinvertedsuperior"
       , "02B7wsuperior"
       , "02B8ysuperior"
       , "02B9primemod"
       , "02BAdblprimemod"
       , "02BBcommaturnedmod"
       , "02BCafii57929"
       , "02BDafii64937"
       , "02BEringhalfright"
       , "02BFringhalfleft"
       , "02C0glottalstopmod"
       , "02C1glottalstopreversedmod"
       , "02C2arrowheadleftmod"
       , "02C3arrowheadrightmod"
       , "02C4arrowheadupmod"
       , "02C5arrowheaddownmod"
       , "02C6circumflex"
       , "02C7caron"
       , "02C8verticallinemod"
       , "02C9firsttonechinese"
       , "02CAsecondtonechinese"
       , "02CBfourthtonechinese"
       , "02CCverticallinelowmod"
       , "02CDmacronlowmod"
       , "02CEgravelowmod"
       , "02CFacutelowmod"
       , "02D0colontriangularmod"
       , "02D1colontriangularhalfmod"
       , "02D2ringhalfrightcentered"
       , "02D3ringhalfleftcentered"
       , "02D4uptackmod"
       , "02D5downtackmod"
       , "02D6plusmod"
       , "02D7minusmod"
       , "02D8breve"
       , "02D9dotaccent"
       , "02DAring"
       , "02DBogonek"
       , "02DCtilde"
       , "02DDhungarumlaut"
       , "02DErhotichookmod"
       , "02E0gammasuperior"
       , "02E3xsuperior"
       , "02E4glottalstopreversedsuperior"
       , "02E5tonebarextrahighmod"
       , "02E6tonebarhighmod"
       , "02E7tonebarmidmod"
       , "02E8tonebarlowmod"
       , "02E9tonebarextralowmod"
       , "0300gravecomb"
       , "0301acutecomb"
       , "0302circumflexcmb"
       , "0303tildecomb"
       , "0304macroncmb"
       , "0305overlinecmb"
       , "0306brevecmb"
       , "0307dotaccentcmb"
       , "0308dieresiscmb"
       , "0309hookabovecomb"
       , "030Aringcmb"
       , "030Bhungarumlautcmb"
       , "030Ccaroncmb"
       , "030Dverticallineabovecmb"
       , "030Edblverticallineabovecmb"
       , "030Fdblgravecmb"
       , "0310candrabinducmb"
       , "0311breveinvertedcmb"
       , "0312commaturnedabovecmb"
       , "0313commaabovecmb"
       , "0314commareversedabovecmb"
       , "0315commaaboverightcmb"
       , "0316gravebelowcmb"
       , "0317acutebelowcmb"
       , "0318lefttackbelowcmb"
       , "0319righttackbelowcmb"
       , "031Aleftangleabovecmb"
       , "031Bhorncmb"
       , "031Cringhalfleftbelowcmb"
       , "031Duptackbelowcmb"
       , "031Edowntackbelowcmb"
       , "031Fplusbelowcmb"
       , "0320minusbelowcmb"
       , "0321hookpalatalizedbelowcmb"
       , "0322hookretroflexbelowcmb"
       , "0323dotbelowcomb"
       , "0324dieresisbelowcmb"
       , "0325ringbelowcmb"
       , "0327cedillacmb"
       , "0328ogonekcmb"
       , "0329verticallinebelowcmb"
       , "032Abridgebelowcmb"
       , "032Bdblarchinvertedbelowcmb"
       , "032Ccaronbelowcmb"
       , "032Dcircumflexbelowcmb"
       , "032Ebrevebelowcmb"
       , "032Fbreveinvertedbelowcmb"
       , "0330tildebelowcmb"
       , "0331macronbelowcmb"
       , "0332lowlinecmb"
       , "0333dbllowlinecmb"
       , "0334tildeoverlaycmb"
       , "0335strokeshortoverlaycmb"
       , "0336strokelongoverlaycmb"
       , "0337solidusshortoverlaycmb"
       , "0338soliduslongoverlaycmb"
       , "0339ringhalfrightbelowcmb"
       , "033Abridgeinvertedbelowcmb"
       , "033Bsquarebelowcmb"
       , "033Cseagullbelowcmb"
       , "033Dxabovecmb"
       , "033Etildeverticalcmb"
       , "033Fdbloverlinecmb"
       , "0340gravetonecmb"
       , "0341acutetonecmb"
       , "0342perispomenigreekcmb"
       , "0343koroniscmb"
       , "0344dialytikatonoscmb"
       , "0345ypogegrammenigreekcmb"
       , "0360tildedoublecmb"
       , "0361breveinverteddoublecmb"
       , "0374numeralsigngreek"
       , "0375numeralsignlowergreek"
       , "037Aypogegrammeni"
       , "037Equestiongreek"
       , "0384tonos"
       , "0385dieresistonos"
       , "0386Alphatonos"
       , "0387anoteleia"
       , "0388Epsilontonos"
       , "0389Etatonos"
       , "038AIotatonos"
       , "038COmicrontonos"
       , "038EUpsilontonos"
       , "038FOmegatonos"
       , "0390iotadieresistonos"
       , "0391Alpha"
       , "0392Beta"
       , "0393Gamma"
       , "0394Deltagreek"
       , "0395Epsilon"
       , "0396Zeta"
       , "0397Eta"
       , "0398Theta"
       , "0399Iota"
       , "039AKappa"
       , "039BLambda"
       , "039CMu"
       , "039DNu"
       , "039EXi"
       , "039FOmicron"
       , "03A0Pi"
       , "03A1Rho"
       , "03A3Sigma"
       , "03A4Tau"
       , "03A5Upsilon"
       , "03A6Phi"
       , "03A7Chi"
       , "03A8Psi"
       , "03A9Omegagreek"
       , "03AAIotadieresis"
       , "03ABUpsilondieresis"
       , "03ACalphatonos"
       , "03ADepsilontonos"
       , "03AEetatonos"
       , "03AFiotatonos"
       , "03B0upsilondieresistonos"
       , "03B1alpha"
       , "03B2beta"
       , "03B3gamma"
       , "03B4delta"
       , "03B5epsilon"
       , "03B6zeta"
       , "03B7eta"
       , "03B8theta"
       , "03B9iota"
       , "03BAkappa"
       , "03BBlambda"
       , "03BCmu"
       , "03BDnu"
       , "03BExi"
       , "03BFomicron"
       , "03C0pi"
       , "03C1rho"
       , "03C2sigma1"
       , "03C3sigma"
       , "03C4tau"
       , "03C5upsilon"
       , "03C6phi"
       , "03C7chi"
       , "03C8psi"
       , "03C9omega"
       , "03CAiotadieresis"
       , "03CBupsilondieresis"
       , "03CComicrontonos"
       , "03CDupsilontonos"
       , "03CEomegatonos"
       , "03D0betasymbolgreek"
       , "03D1theta1"
       , "03D2Upsilon1"
       , "03D3Upsilonacutehooksymbolgreek"
       , "03D4Upsilondieresishooksymbolgreek"
       , "03D5phi1"
       , "03D6omega1"
       , "03DAStigmagreek"
       , "03DCDigammagreek"
       , "03DEKoppagreek"
       , "03E0Sampigreek"
       , "03E2Sheicoptic"
       , "03E3sheicoptic"
       , "03E4Feicoptic"
       , "03E5feicoptic"
       , "03E6Kheicoptic"
       , "03E7kheicoptic"
       , "03E8Horicoptic"
       , "03E9horicoptic"
       , "03EAGangiacoptic"
       , "03EBgangiacoptic"
       , "03ECShimacoptic"
       , "03EDshimacoptic"
       , "03EEDeicoptic"
       , "03EFdeicoptic"
       , "03F0kappasymbolgreek"
       , "03F1rhosymbolgreek"
       , "03F2sigmalunatesymbolgreek"
       , "03F3yotgreek"
       , "0401afii10023"
       , "0402afii10051"
       , "0403afii10052"
       , "0404afii10053"
       , "0405afii10054"
       , "0406afii10055"
       , "0407afii10056"
       , "0408afii10057"
       , "0409afii10058"
       , "040Aafii10059"
       , "040Bafii10060"
       , "040Cafii10061"
       , "040Eafii10062"
       , "040Fafii10145"
       , "0410afii10017"
       , "0411afii10018"
       , "0412afii10019"
       , "0413afii10020"
       , "0414afii10021"
       , "0415afii10022"
       , "0416afii10024"
       , "0417afii10025"
       , "0418afii10026"
       , "0419afii10027"
       , "041Aafii10028"
       , "041Bafii10029"
       , "041Cafii10030"
       , "041Dafii10031"
       , "041Eafii10032"
       , "041Fafii10033"
       , "0420afii10034"
       , "0421afii10035"
       , "0422afii10036"
       , "0423afii10037"
       , "0424afii10038"
       , "0425afii10039"
       , "0426afii10040"
       , "0427afii10041"
       , "0428afii10042"
       , "0429afii10043"
       , "042Aafii10044"
       , "042Bafii10045"
       , "042Cafii10046"
       , "042Dafii10047"
       , "042Eafii10048"
       , "042Fafii10049"
       , "0430afii10065"
       , "0431afii10066"
       , "0432afii10067"
       , "0433afii10068"
       , "0434afii10069"
       , "0435afii10070"
       , "0436afii10072"
       , "0437afii10073"
       , "0438afii10074"
       , "0439afii10075"
       , "043Aafii10076"
       , "043Bafii10077"
       , "043Cafii10078"
       , "043Dafii10079"
       , "043Eafii10080"
       , "043Fafii10081"
       , "0440afii10082"
       , "0441afii10083"
       , "0442afii10084"
       , "0443afii10085"
       , "0444afii10086"
       , "0445afii10087"
       , "0446afii10088"
       , "0447afii10089"
       , "0448afii10090"
       , "0449afii10091"
       , "044Aafii10092"
       , "044Bafii10093"
       , "044Cafii10094"
       , "044Dafii10095"
       , "044Eafii10096"
       , "044Fafii10097"
       , "0451afii10071"
       , "0452afii10099"
       , "0453afii10100"
       , "0454afii10101"
       , "0455afii10102"
       , "0456afii10103"
       , "0457afii10104"
       , "0458afii10105"
       , "0459afii10106"
       , "045Aafii10107"
       , "045Bafii10108"
       , "045Cafii10109"
       , "045Eafii10110"
       , "045Fafii10193"
       , "0460Omegacyrillic"
       , "0461omegacyrillic"
       , "0462afii10146"
       , "0463afii10194"
       , "0464Eiotifiedcyrillic"
       , "0465eiotifiedcyrillic"
       , "0466Yuslittlecyrillic"
       , "0467yuslittlecyrillic"
       , "0468Yuslittleiotifiedcyrillic"
       , "0469yuslittleiotifiedcyrillic"
       , "046AYusbigcyrillic"
       , "046Byusbigcyrillic"
       , "046CYusbigiotifiedcyrillic"
       , "046Dyusbigiotifiedcyrillic"
       , "046EKsicyrillic"
       , "046Fksicyrillic"
       , "0470Psicyrillic"
       , "0471psicyrillic"
       , "0472afii10147"
       , "0473afii10195"
       , "0474afii10148"
       , "0475afii10196"
       , "0476Izhitsadblgravecyrillic"
       , "0477izhitsadblgravecyrillic"
       , "0478Ukcyrillic"
       , "0479ukcyrillic"
       , "047AOmegaroundcyrillic"
       , "047Bomegaroundcyrillic"
       , "047COmegatitlocyrillic"
       , "047Domegatitlocyrillic"
       , "047EOtcyrillic"
       , "047Fotcyrillic"
       , "0480Koppacyrillic"
       , "0481koppacyrillic"
       , "0482thousandcyrillic"
       , "0483titlocyrilliccmb"
       , "0484palatalizationcyrilliccmb"
       , "0485dasiapneumatacyrilliccmb"
       , "0486psilipneumatacyrilliccmb"
       , "0490afii10050"
       , "0491afii10098"
       , "0492Ghestrokecyrillic"
       , "0493ghestrokecyrillic"
       , "0494Ghemiddlehookcyrillic"
       , "0495ghemiddlehookcyrillic"
       , "0496Zhedescendercyrillic"
       , "0497zhedescendercyrillic"
       , "0498Zedescendercyrillic"
       , "0499zedescendercyrillic"
       , "049AKadescendercyrillic"
       , "049Bkadescendercyrillic"
       , "049CKaverticalstrokecyrillic"
       , "049Dkaverticalstrokecyrillic"
       , "049EKastrokecyrillic"
       , "049Fkastrokecyrillic"
       , "04A0Kabashkircyrillic"
       , "04A1kabashkircyrillic"
       , "04A2Endescendercyrillic"
       , "04A3endescendercyrillic"
       , "04A4Enghecyrillic"
       , "04A5enghecyrillic"
       , "04A6Pemiddlehookcyrillic"
       , "04A7pemiddlehookcyrillic"
       , "04A8Haabkhasiancyrillic"
       , "04A9haabkhasiancyrillic"
       , "04AAEsdescendercyrillic"
       , "04ABesdescendercyrillic"
       , "04ACTedescendercyrillic"
       , "04ADtedescendercyrillic"
       , "04AEUstraightcyrillic"
       , "04AFustraightcyrillic"
       , "04B0Ustraightstrokecyrillic"
       , "04B1ustraightstrokecyrillic"
       , "04B2Hadescendercyrillic"
       , "04B3hadescendercyrillic"
       , "04B4Tetsecyrillic"
       , "04B5tetsecyrillic"
       , "04B6Chedescendercyrillic"
       , "04B7chedescendercyrillic"
       , "04B8Cheverticalstrokecyrillic"
       , "04B9cheverticalstrokecyrillic"
       , "04BAShhacyrillic"
       , "04BBshhacyrillic"
       , "04BCCheabkhasiancyrillic"
       , "04BDcheabkhasiancyrillic"
       , "04BEChedescenderabkhasiancyrillic"
       , "04BFchedescenderabkhasiancyrillic"
       , "04C0palochkacyrillic"
       , "04C1Zhebrevecyrillic"
       , "04C2zhebrevecyrillic"
       , "04C3Kahookcyrillic"
       , "04C4kahookcyrillic"
       , "04C7Enhookcyrillic"
       , "04C8enhookcyrillic"
       , "04CBChekhakassiancyrillic"
       , "04CCchekhakassiancyrillic"
       , "04D0Abrevecyrillic"
       , "04D1abrevecyrillic"
       , "04D2Adieresiscyrillic"
       , "04D3adieresiscyrillic"
       , "04D4Aiecyrillic"
       , "04D5aiecyrillic"
       , "04D6Iebrevecyrillic"
       , "04D7iebrevecyrillic"
       , "04D8Schwacyrillic"
       , "04D9afii10846"
       , "04DASchwadieresiscyrillic"
       , "04DBschwadieresiscyrillic"
       , "04DCZhedieresiscyrillic"
       , "04DDzhedieresiscyrillic"
       , "04DEZedieresiscyrillic"
       , "04DFzedieresiscyrillic"
       , "04E0Dzeabkhasiancyrillic"
       , "04E1dzeabkhasiancyrillic"
       , "04E2Imacroncyrillic"
       , "04E3imacroncyrillic"
       , "04E4Idieresiscyrillic"
       , "04E5idieresiscyrillic"
       , "04E6Odieresiscyrillic"
       , "04E7odieresiscyrillic"
       , "04E8Obarredcyrillic"
       , "04E9obarredcyrillic"
       , "04EAObarreddieresiscyrillic"
       , "04EBobarreddieresiscyrillic"
       , "04EEUmacroncyrillic"
       , "04EFumacroncyrillic"
       , "04F0Udieresiscyrillic"
       , "04F1udieresiscyrillic"
       , "04F2Uhungarumlautcyrillic"
       , "04F3uhungarumlautcyrillic"
       , "04F4Chedieresiscyrillic"
       , "04F5chedieresiscyrillic"
       , "04F8Yerudieresiscyrillic"
       , "04F9yerudieresiscyrillic"
       , "0531Aybarmenian"
       , "0532Benarmenian"
       , "0533Gimarmenian"
       , "0534Daarmenian"
       , "0535Echarmenian"
       , "0536Zaarmenian"
       , "0537Eharmenian"
       , "0538Etarmenian"
       , "0539Toarmenian"
       , "053AZhearmenian"
       , "053BIniarmenian"
       , "053CLiwnarmenian"
       , "053DXeharmenian"
       , "053ECaarmenian"
       , "053FKenarmenian"
       , "0540Hoarmenian"
       , "0541Jaarmenian"
       , "0542Ghadarmenian"
       , "0543Cheharmenian"
       , "0544Menarmenian"
       , "0545Yiarmenian"
       , "0546Nowarmenian"
       , "0547Shaarmenian"
       , "0548Voarmenian"
       , "0549Chaarmenian"
       , "054APeharmenian"
       , "054BJheharmenian"
       , "054CRaarmenian"
       , "054DSeharmenian"
       , "054EVewarmenian"
       , "054FTiwnarmenian"
       , "0550Reharmenian"
       , "0551Coarmenian"
       , "0552Yiwnarmenian"
       , "0553Piwrarmenian"
       , "0554Keharmenian"
       , "0555Oharmenian"
       , "0556Feharmenian"
       , "0559ringhalfleftarmenian"
       , "055Aapostrophearmenian"
       , "055Bemphasismarkarmenian"
       , "055Cexclamarmenian"
       , "055Dcommaarmenian"
       , "055Equestionarmenian"
       , "055Fabbreviationmarkarmenian"
       , "0561aybarmenian"
       , "0562benarmenian"
       , "0563gimarmenian"
       , "0564daarmenian"
       , "0565echarmenian"
       , "0566zaarmenian"
       , "0567eharmenian"
       , "0568etarmenian"
       , "0569toarmenian"
       , "056Azhearmenian"
       , "056Biniarmenian"
       , "056Cliwnarmenian"
       , "056Dxeharmenian"
       , "056Ecaarmenian"
       , "056Fkenarmenian"
       , "0570hoarmenian"
       , "0571jaarmenian"
       , "0572ghadarmenian"
       , "0573cheharmenian"
       , "0574menarmenian"
       , "0575yiarmenian"
       , "0576nowarmenian"
       , "0577shaarmenian"
       , "0578voarmenian"
       , "0579chaarmenian"
       , "057Apeharmenian"
       , "057Bjheharmenian"
       , "057Craarmenian"
       , "057Dseharmenian"
       , "057Evewarmenian"
       , "057Ftiwnarmenian"
       , "0580reharmenian"
       , "0581coarmenian"
       , "0582yiwnarmenian"
       , "0583piwrarmenian"
       , "0584keharmenian"
       , "0585oharmenian"
       , "0586feharmenian"
       , "0587echyiwnarmenian"
       , "0589periodarmenian"
       , "0591etnahtahebrew"
       , "0592segoltahebrew"
       , "0593shalshelethebrew"
       , "0594zaqefqatanhebrew"
       , "0595zaqefgadolhebrew"
       , "0596tipehahebrew"
       , "0597reviahebrew"
       , "0598zarqahebrew"
       , "0599pashtahebrew"
       , "059Ayetivhebrew"
       , "059Btevirhebrew"
       , "059Cgereshaccenthebrew"
       , "059Dgereshmuqdamhebrew"
       , "059Egershayimaccenthebrew"
       , "059Fqarneyparahebrew"
       , "05A0telishagedolahebrew"
       , "05A1pazerhebrew"
       , "05A3munahhebrew"
       , "05A4mahapakhhebrew"
       , "05A5merkhahebrew"
       , "05A6merkhakefulahebrew"
       , "05A7dargahebrew"
       , "05A8qadmahebrew"
       , "05A9telishaqetanahebrew"
       , "05AAyerahbenyomohebrew"
       , "05ABolehebrew"
       , "05ACiluyhebrew"
       , "05ADdehihebrew"
       , "05AEzinorhebrew"
       , "05AFmasoracirclehebrew"
       , "05B0afii57799"
       , "05B1afii57801"
       , "05B2afii57800"
       , "05B3afii57802"
       , "05B4afii57793"
       , "05B5afii57794"
       , "05B6afii57795"
       , "05B7afii57798"
       , "05B8afii57797"
       , "05B9afii57806"
       , "05BBafii57796"
       , "05BCafii57807"
       , "05BDafii57839"
       , "05BEafii57645"
       , "05BFafii57841"
       , "05C0afii57842"
       , "05C1afii57804"
       , "05C2afii57803"
       , "05C3afii57658"
       , "05C4upperdothebrew"
       , "05D0afii57664"
       , "05D1afii57665"
       , "05D2afii57666"
       , "05D3afii57667"
       , "05D4afii57668"
       , "05D5afii57669"
       , "05D6afii57670"
       , "05D7afii57671"
       , "05D8afii57672"
       , "05D9afii57673"
       , "05DAafii57674"
       , "05DBafii57675"
       , "05DCafii57676"
       , "05DDafii57677"
       , "05DEafii57678"
       , "05DFafii57679"
       , "05E0afii57680"
       , "05E1afii57681"
       , "05E2afii57682"
       , "05E3afii57683"
       , "05E4afii57684"
       , "05E5afii57685"
       , "05E6afii57686"
       , "05E7afii57687"
       , "05E8afii57688"
       , "05E9afii57689"
       , "05EAafii57690"
       , "05F0afii57716"
       , "05F1afii57717"
       , "05F2afii57718"
       , "05F3gereshhebrew"
       , "05F4gershayimhebrew"
       , "060Cafii57388"
       , "061Bafii57403"
       , "061Fafii57407"
       , "0621afii57409"
       , "0622afii57410"
       , "0623afii57411"
       , "0624afii57412"
       , "0625afii57413"
       , "0626afii57414"
       , "0627afii57415"
       , "0628afii57416"
       , "0629afii57417"
       , "062Aafii57418"
       , "062Bafii57419"
       , "062Cafii57420"
       , "062Dafii57421"
       , "062Eafii57422"
       , "062Fafii57423"
       , "0630afii57424"
       , "0631afii57425"
       , "0632afii57426"
       , "0633afii57427"
       , "0634afii57428"
       , "0635afii57429"
       , "0636afii57430"
       , "0637afii57431"
       , "0638afii57432"
       , "0639afii57433"
       , "063Aafii57434"
       , "0640afii57440"
       , "0641afii57441"
       , "0642afii57442"
       , "0643afii57443"
       , "0644afii57444"
       , "0645afii57445"
       , "0646afii57446"
       , "0647afii57470"
       , "0648afii57448"
       , "0649afii57449"
       , "064Aafii57450"
       , "064Bafii57451"
       , "064Cafii57452"
       , "064Dafii57453"
       , "064Eafii57454"
       , "064Fafii57455"
       , "0650afii57456"
       , "0651afii57457"
       , "0652afii57458"
       , "0660afii57392"
       , "0661afii57393"
       , "0662afii57394"
       , "0663afii57395"
       , "0664afii57396"
       , "0665afii57397"
       , "0666afii57398"
       , "0667afii57399"
       , "0668afii57400"
       , "0669afii57401"
       , "066Aafii57381"
       , "066Bdecimalseparatorarabic"
       , "066Cthousandsseparatorarabic"
       , "066Dafii63167"
       , "0679afii57511"
       , "067Eafii57506"
       , "0686afii57507"
       , "0688afii57512"
       , "0691afii57513"
       , "0698afii57508"
       , "06A4afii57505"
       , "06AFafii57509"
       , "06BAafii57514"
       , "06C1hehaltonearabic"
       , "06D1yehthreedotsbelowarabic"
       , "06D2afii57519"
       , "06D5afii57534"
       , "06F0zeropersian"
       , "06F1onepersian"
       , "06F2twopersian"
       , "06F3threepersian"
       , "06F4fourpersian"
       , "06F5fivepersian"
       , "06F6sixpersian"
       , "06F7sevenpersian"
       , "06F8eightpersian"
       , "06F9ninepersian"
       , "0901candrabindudeva"
       , "0902anusvaradeva"
       , "0903visargadeva"
       , "0905adeva"
       , "0906aadeva"
       , "0907ideva"
       , "0908iideva"
       , "0909udeva"
       , "090Auudeva"
       , "090Brvocalicdeva"
       , "090Clvocalicdeva"
       , "090Decandradeva"
       , "090Eeshortdeva"
       , "090Fedeva"
       , "0910aideva"
       , "0911ocandradeva"
       , "0912oshortdeva"
       , "0913odeva"
       , "0914audeva"
       , "0915kadeva"
       , "0916khadeva"
       , "0917gadeva"
       , "0918ghadeva"
       , "0919ngadeva"
       , "091Acadeva"
       , "091Bchadeva"
       , "091Cjadeva"
       , "091Djhadeva"
       , "091Enyadeva"
       , "091Fttadeva"
       , "0920tthadeva"
       , "0921ddadeva"
       , "0922ddhadeva"
       , "0923nnadeva"
       , "0924tadeva"
       , "0925thadeva"
       , "0926dadeva"
       , "0927dhadeva"
       , "0928nadeva"
       , "0929nnnadeva"
       , "092Apadeva"
       , "092Bphadeva"
       , "092Cbadeva"
       , "092Dbhadeva"
       , "092Emadeva"
       , "092Fyadeva"
       , "0930radeva"
       , "0931rradeva"
       , "0932ladeva"
       , "0933lladeva"
       , "0934llladeva"
       , "0935vadeva"
       , "0936shadeva"
       , "0937ssadeva"
       , "0938sadeva"
       , "0939hadeva"
       , "093Cnuktadeva"
       , "093Davagrahadeva"
       , "093Eaavowelsigndeva"
       , "093Fivowelsigndeva"
       , "0940iivowelsigndeva"
       , "0941uvowelsigndeva"
       , "0942uuvowelsigndeva"
       , "0943rvocalicvowelsigndeva"
       , "0944rrvocalicvowelsigndeva"
       , "0945ecandravowelsigndeva"
       , "0946eshortvowelsigndeva"
       , "0947evowelsigndeva"
       , "0948aivowelsigndeva"
       , "0949ocandravowelsigndeva"
       , "094Aoshortvowelsigndeva"
       , "094Bovowelsigndeva"
       , "094Cauvowelsigndeva"
       , "094Dviramadeva"
       , "0950omdeva"
       , "0951udattadeva"
       , "0952anudattadeva"
       , "0953gravedeva"
       , "0954acutedeva"
       , "0958qadeva"
       , "0959khhadeva"
       , "095Aghhadeva"
       , "095Bzadeva"
       , "095Cdddhadeva"
       , "095Drhadeva"
       , "095Efadeva"
       , "095Fyyadeva"
       , "0960rrvocalicdeva"
       , "0961llvocalicdeva"
       , "0962lvocalicvowelsigndeva"
       , "0963llvocalicvowelsigndeva"
       , "0964danda"
       , "0965dbldanda"
       , "0966zerodeva"
       , "0967onedeva"
       , "0968twodeva"
       , "0969threedeva"
       , "096Afourdeva"
       , "096Bfivedeva"
       , "096Csixdeva"
       , "096Dsevendeva"
       , "096Eeightdeva"
       , "096Fninedeva"
       , "0970abbreviationsigndeva"
       , "0981candrabindubengali"
       , "0982anusvarabengali"
       , "0983visargabengali"
       , "0985abengali"
       , "0986aabengali"
       , "0987ibengali"
       , "0988iibengali"
       , "0989ubengali"
       , "098Auubengali"
       , "098Brvocalicbengali"
       , "098Clvocalicbengali"
       , "098Febengali"
       , "0990aibengali"
       , "0993obengali"
       , "0994aubengali"
       , "0995kabengali"
       , "0996khabengali"
       , "0997gabengali"
       , "0998ghabengali"
       , "0999ngabengali"
       , "099Acabengali"
       , "099Bchabengali"
       , "099Cjabengali"
       , "099Djhabengali"
       , "099Enyabengali"
       , "099Fttabengali"
       , "09A0tthabengali"
       , "09A1ddabengali"
       , "09A2ddhabengali"
       , "09A3nnabengali"
       , "09A4tabengali"
       , "09A5thabengali"
       , "09A6dabengali"
       , "09A7dhabengali"
       , "09A8nabengali"
       , "09AApabengali"
       , "09ABphabengali"
       , "09ACbabengali"
       , "09ADbhabengali"
       , "09AEmabengali"
       , "09AFyabengali"
       , "09B0rabengali"
       , "09B2labengali"
       , "09B6shabengali"
       , "09B7ssabengali"
       , "09B8sabengali"
       , "09B9habengali"
       , "09BCnuktabengali"
       , "09BEaavowelsignbengali"
       , "09BFivowelsignbengali"
       , "09C0iivowelsignbengali"
       , "09C1uvowelsignbengali"
       , "09C2uuvowelsignbengali"
       , "09C3rvocalicvowelsignbengali"
       , "09C4rrvocalicvowelsignbengali"
       , "09C7evowelsignbengali"
       , "09C8aivowelsignbengali"
       , "09CBovowelsignbengali"
       , "09CCauvowelsignbengali"
       , "09CDviramabengali"
       , "09D7aulengthmarkbengali"
       , "09DCrrabengali"
       , "09DDrhabengali"
       , "09DFyyabengali"
       , "09E0rrvocalicbengali"
       , "09E1llvocalicbengali"
       , "09E2lvocalicvowelsignbengali"
       , "09E3llvocalicvowelsignbengali"
       , "09E6zerobengali"
       , "09E7onebengali"
       , "09E8twobengali"
       , "09E9threebengali"
       , "09EAfourbengali"
       , "09EBfivebengali"
       , "09ECsixbengali"
       , "09EDsevenbengali"
       , "09EEeightbengali"
       , "09EFninebengali"
       , "09F0ramiddlediagonalbengali"
       , "09F1ralowerdiagonalbengali"
       , "09F2rupeemarkbengali"
       , "09F3rupeesignbengali"
       , "09F4onenumeratorbengali"
       , "09F5twonumeratorbengali"
       , "09F6threenumeratorbengali"
       , "09F7fournumeratorbengali"
       , "09F8denominatorminusonenumeratorbengali"
       , "09F9sixteencurrencydenominatorbengali"
       , "09FAissharbengali"
       , "0A02bindigurmukhi"
       , "0A05agurmukhi"
       , "0A06aagurmukhi"
       , "0A07igurmukhi"
       , "0A08iigurmukhi"
       , "0A09ugurmukhi"
       , "0A0Auugurmukhi"
       , "0A0Feegurmukhi"
       , "0A10aigurmukhi"
       , "0A13oogurmukhi"
       , "0A14augurmukhi"
       , "0A15kagurmukhi"
       , "0A16khagurmukhi"
       , "0A17gagurmukhi"
       , "0A18ghagurmukhi"
       , "0A19ngagurmukhi"
       , "0A1Acagurmukhi"
       , "0A1Bchagurmukhi"
       , "0A1Cjagurmukhi"
       , "0A1Djhagurmukhi"
       , "0A1Enyagurmukhi"
       , "0A1Fttagurmukhi"
       , "0A20tthagurmukhi"
       , "0A21ddagurmukhi"
       , "0A22ddhagurmukhi"
       , "0A23nnagurmukhi"
       , "0A24tagurmukhi"
       , "0A25thagurmukhi"
       , "0A26dagurmukhi"
       , "0A27dhagurmukhi"
       , "0A28nagurmukhi"
       , "0A2Apagurmukhi"
       , "0A2Bphagurmukhi"
       , "0A2Cbagurmukhi"
       , "0A2Dbhagurmukhi"
       , "0A2Emagurmukhi"
       , "0A2Fyagurmukhi"
       , "0A30ragurmukhi"
       , "0A32lagurmukhi"
       , "0A35vagurmukhi"
       , "0A36shagurmukhi"
       , "0A38sagurmukhi"
       , "0A39hagurmukhi"
       , "0A3Cnuktagurmukhi"
       , "0A3Eaamatragurmukhi"
       , "0A3Fimatragurmukhi"
       , "0A40iimatragurmukhi"
       , "0A41umatragurmukhi"
       , "0A42uumatragurmukhi"
       , "0A47eematragurmukhi"
       , "0A48aimatragurmukhi"
       , "0A4Boomatragurmukhi"
       , "0A4Caumatragurmukhi"
       , "0A4Dhalantgurmukhi"
       , "0A59khhagurmukhi"
       , "0A5Aghhagurmukhi"
       , "0A5Bzagurmukhi"
       , "0A5Crragurmukhi"
       , "0A5Efagurmukhi"
       , "0A66zerogurmukhi"
       , "0A67onegurmukhi"
       , "0A68twogurmukhi"
       , "0A69threegurmukhi"
       , "0A6Afourgurmukhi"
       , "0A6Bfivegurmukhi"
       , "0A6Csixgurmukhi"
       , "0A6Dsevengurmukhi"
       , "0A6Eeightgurmukhi"
       , "0A6Fninegurmukhi"
       , "0A70tippigurmukhi"
       , "0A71addakgurmukhi"
       , "0A72irigurmukhi"
       , "0A73uragurmukhi"
       , "0A74ekonkargurmukhi"
       , "0A81candrabindugujarati"
       , "0A82anusvaragujarati"
       , "0A83visargagujarati"
       , "0A85agujarati"
       , "0A86aagujarati"
       , "0A87igujarati"
       , "0A88iigujarati"
       , "0A89ugujarati"
       , "0A8Auugujarati"
       , "0A8Brvocalicgujarati"
       , "0A8Decandragujarati"
       , "0A8Fegujarati"
       , "0A90aigujarati"
       , "0A91ocandragujarati"
       , "0A93ogujarati"
       , "0A94augujarati"
       , "0A95kagujarati"
       , "0A96khagujarati"
       , "0A97gagujarati"
       , "0A98ghagujarati"
       , "0A99ngagujarati"
       , "0A9Acagujarati"
       , "0A9Bchagujarati"
       , "0A9Cjagujarati"
       , "0A9Djhagujarati"
       , "0A9Enyagujarati"
       , "0A9Fttagujarati"
       , "0AA0tthagujarati"
       , "0AA1ddagujarati"
       , "0AA2ddhagujarati"
       , "0AA3nnagujarati"
       , "0AA4tagujarati"
       , "0AA5thagujarati"
       , "0AA6dagujarati"
       , "0AA7dhagujarati"
       , "0AA8nagujarati"
       , "0AAApagujarati"
       , "0AABphagujarati"
       , "0AACbagujarati"
       , "0AADbhagujarati"
       , "0AAEmagujarati"
       , "0AAFyagujarati"
       , "0AB0ragujarati"
       , "0AB2lagujarati"
       , "0AB3llagujarati"
       , "0AB5vagujarati"
       , "0AB6shagujarati"
       , "0AB7ssagujarati"
       , "0AB8sagujarati"
       , "0AB9hagujarati"
       , "0ABCnuktagujarati"
       , "0ABEaavowelsigngujarati"
       , "0ABFivowelsigngujarati"
       , "0AC0iivowelsigngujarati"
       , "0AC1uvowelsigngujarati"
       , "0AC2uuvowelsigngujarati"
       , "0AC3rvocalicvowelsigngujarati"
       , "0AC4rrvocalicvowelsigngujarati"
       , "0AC5ecandravowelsigngujarati"
       , "0AC7evowelsigngujarati"
       , "0AC8aivowelsigngujarati"
       , "0AC9ocandravowelsigngujarati"
       , "0ACBovowelsigngujarati"
       , "0ACCauvowelsigngujarati"
       , "0ACDviramagujarati"
       , "0AD0omgujarati"
       , "0AE0rrvocalicgujarati"
       , "0AE6zerogujarati"
       , "0AE7onegujarati"
       , "0AE8twogujarati"
       , "0AE9threegujarati"
       , "0AEAfourgujarati"
       , "0AEBfivegujarati"
       , "0AECsixgujarati"
       , "0AEDsevengujarati"
       , "0AEEeightgujarati"
       , "0AEFninegujarati"
       , "0E01kokaithai"
       , "0E02khokhaithai"
       , "0E03khokhuatthai"
       , "0E04khokhwaithai"
       , "0E05khokhonthai"
       , "0E06khorakhangthai"
       , "0E07ngonguthai"
       , "0E08chochanthai"
       , "0E09chochingthai"
       , "0E0Achochangthai"
       , "0E0Bsosothai"
       , "0E0Cchochoethai"
       , "0E0Dyoyingthai"
       , "0E0Edochadathai"
       , "0E0Ftopatakthai"
       , "0E10thothanthai"
       , "0E11thonangmonthothai"
       , "0E12thophuthaothai"
       , "0E13nonenthai"
       , "0E14dodekthai"
       , "0E15totaothai"
       , "0E16thothungthai"
       , "0E17thothahanthai"
       , "0E18thothongthai"
       , "0E19nonuthai"
       , "0E1Abobaimaithai"
       , "0E1Bpoplathai"
       , "0E1Cphophungthai"
       , "0E1Dfofathai"
       , "0E1Ephophanthai"
       , "0E1Ffofanthai"
       , "0E20phosamphaothai"
       , "0E21momathai"
       , "0E22yoyakthai"
       , "0E23roruathai"
       , "0E24ruthai"
       , "0E25lolingthai"
       , "0E26luthai"
       , "0E27wowaenthai"
       , "0E28sosalathai"
       , "0E29sorusithai"
       , "0E2Asosuathai"
       , "0E2Bhohipthai"
       , "0E2Clochulathai"
       , "0E2Doangthai"
       , "0E2Ehonokhukthai"
       , "0E2Fpaiyannoithai"
       , "0E30saraathai"
       , "0E31maihanakatthai"
       , "0E32saraaathai"
       , "0E33saraamthai"
       , "0E34saraithai"
       , "0E35saraiithai"
       , "0E36sarauethai"
       , "0E37saraueethai"
       , "0E38sarauthai"
       , "0E39sarauuthai"
       , "0E3Aphinthuthai"
       , "0E3Fbahtthai"
       , "0E40saraethai"
       , "0E41saraaethai"
       , "0E42saraothai"
       , "0E43saraaimaimuanthai"
       , "0E44saraaimaimalaithai"
       , "0E45lakkhangyaothai"
       , "0E46maiyamokthai"
       , "0E47maitaikhuthai"
       , "0E48maiekthai"
       , "0E49maithothai"
       , "0E4Amaitrithai"
       , "0E4Bmaichattawathai"
       , "0E4Cthanthakhatthai"
       , "0E4Dnikhahitthai"
       , "0E4Eyamakkanthai"
       , "0E4Ffongmanthai"
       , "0E50zerothai"
       , "0E51onethai"
       , "0E52twothai"
       , "0E53threethai"
       , "0E54fourthai"
       , "0E55fivethai"
       , "0E56sixthai"
       , "0E57seventhai"
       , "0E58eightthai"
       , "0E59ninethai"
       , "0E5Aangkhankhuthai"
       , "0E5Bkhomutthai"
       , "1E00Aringbelow"
       , "1E01aringbelow"
       , "1E02Bdotaccent"
       , "1E03bdotaccent"
       , "1E04Bdotbelow"
       , "1E05bdotbelow"
       , "1E06Blinebelow"
       , "1E07blinebelow"
       , "1E08Ccedillaacute"
       , "1E09ccedillaacute"
       , "1E0ADdotaccent"
       , "1E0Bddotaccent"
       , "1E0CDdotbelow"
       , "1E0Dddotbelow"
       , "1E0EDlinebelow"
       , "1E0Fdlinebelow"
       , "1E10Dcedilla"
       , "1E11dcedilla"
       , "1E12Dcircumflexbelow"
       , "1E13dcircumflexbelow"
       , "1E14Emacrongrave"
       , "1E15emacrongrave"
       , "1E16Emacronacute"
       , "1E17emacronacute"
       , "1E18Ecircumflexbelow"
       , "1E19ecircumflexbelow"
       , "1E1AEtildebelow"
       , "1E1Betildebelow"
       , "1E1CEcedillabreve"
       , "1E1Decedillabreve"
       , "1E1EFdotaccent"
       , "1E1Ffdotaccent"
       , "1E20Gmacron"
       , "1E21gmacron"
       , "1E22Hdotaccent"
       , "1E23hdotaccent"
       , "1E24Hdotbelow"
       , "1E25hdotbelow"
       , "1E26Hdieresis"
       , "1E27hdieresis"
       , "1E28Hcedilla"
       , "1E29hcedilla"
       , "1E2AHbrevebelow"
       , "1E2Bhbrevebelow"
       , "1E2CItildebelow"
       , "1E2Ditildebelow"
       , "1E2EIdieresisacute"
       , "1E2Fidieresisacute"
       , "1E30Kacute"
       , "1E31kacute"
       , "1E32Kdotbelow"
       , "1E33kdotbelow"
       , "1E34Klinebelow"
       , "1E35klinebelow"
       , "1E36Ldotbelow"
       , "1E37ldotbelow"
       , "1E38Ldotbelowmacron"
       , "1E39ldotbelowmacron"
       , "1E3ALlinebelow"
       , "1E3Bllinebelow"
       , "1E3CLcircumflexbelow"
       , "1E3Dlcircumflexbelow"
       , "1E3EMacute"
       , "1E3Fmacute"
       , "1E40Mdotaccent"
       , "1E41mdotaccent"
       , "1E42Mdotbelow"
       , "1E43mdotbelow"
       , "1E44Ndotaccent"
       , "1E45ndotaccent"
       , "1E46Ndotbelow"
       , "1E47ndotbelow"
       , "1E48Nlinebelow"
       , "1E49nlinebelow"
       , "1E4ANcircumflexbelow"
       , "1E4Bncircumflexbelow"
       , "1E4COtildeacute"
       , "1E4Dotildeacute"
       , "1E4EOtildedieresis"
       , "1E4Fotildedieresis"
       , "1E50Omacrongrave"
       , "1E51omacrongrave"
       , "1E52Omacronacute"
       , "1E53omacronacute"
       , "1E54Pacute"
       , "1E55pacute"
       , "1E56Pdotaccent"
       , "1E57pdotaccent"
       , "1E58Rdotaccent"
       , "1E59rdotaccent"
       , "1E5ARdotbelow"
       , "1E5Brdotbelow"
       , "1E5CRdotbelowmacron"
       , "1E5Drdotbelowmacron"
       , "1E5ERlinebelow"
       , "1E5Frlinebelow"
       , "1E60Sdotaccent"
       , "1E61sdotaccent"
       , "1E62Sdotbelow"
       , "1E63sdotbelow"
       , "1E64Sacutedotaccent"
       , "1E65sacutedotaccent"
       , "1E66Scarondotaccent"
       , "1E67scarondotaccent"
       , "1E68Sdotbelowdotaccent"
       , "1E69sdotbelowdotaccent"
       , "1E6ATdotaccent"
       , "1E6Btdotaccent"
       , "1E6CTdotbelow"
       , "1E6Dtdotbelow"
       , "1E6ETlinebelow"
       , "1E6Ftlinebelow"
       , "1E70Tcircumflexbelow"
       , "1E71tcircumflexbelow"
       , "1E72Udieresisbelow"
       , "1E73udieresisbelow"
       , "1E74Utildebelow"
       , "1E75utildebelow"
       , "1E76Ucircumflexbelow"
       , "1E77ucircumflexbelow"
       , "1E78Utildeacute"
       , "1E79utildeacute"
       , "1E7AUmacrondieresis"
       , "1E7Bumacrondieresis"
       , "1E7CVtilde"
       , "1E7Dvtilde"
       , "1E7EVdotbelow"
       , "1E7Fvdotbelow"
       , "1E80Wgrave"
       , "1E81wgrave"
       , "1E82Wacute"
       , "1E83wacute"
       , "1E84Wdieresis"
       , "1E85wdieresis"
       , "1E86Wdotaccent"
       , "1E87wdotaccent"
       , "1E88Wdotbelow"
       , "1E89wdotbelow"
       , "1E8AXdotaccent"
       , "1E8Bxdotaccent"
       , "1E8CXdieresis"
       , "1E8Dxdieresis"
       , "1E8EYdotaccent"
       , "1E8Fydotaccent"
       , "1E90Zcircumflex"
       , "1E91zcircumflex"
       , "1E92Zdotbelow"
       , "1E93zdotbelow"
       , "1E94Zlinebelow"
       , "1E95zlinebelow"
       , "1E96hlinebelow"
       , "1E97tdieresis"
       , "1E98wring"
       , "1E99yring"
       , "1E9Aarighthalfring"
       , "1E9Bslongdotaccent"
       , "1EA0Adotbelow"
       , "1EA1adotbelow"
       , "1EA2Ahookabove"
       , "1EA3ahookabove"
       , "1EA4Acircumflexacute"
       , "1EA5acircumflexacute"
       , "1EA6Acircumflexgrave"
       , "1EA7acircumflexgrave"
       , "1EA8Acircumflexhookabove"
       , "1EA9acircumflexhookabove"
       , "1EAAAcircumflextilde"
       , "1EABacircumflextilde"
       , "1EACAcircumflexdotbelow"
       , "1EADacircumflexdotbelow"
       , "1EAEAbreveacute"
       , "1EAFabreveacute"
       , "1EB0Abrevegrave"
       , "1EB1abrevegrave"
       , "1EB2Abrevehookabove"
       , "1EB3abrevehookabove"
       , "1EB4Abrevetilde"
       , "1EB5abrevetilde"
       , "1EB6Abrevedotbelow"
       , "1EB7abrevedotbelow"
       , "1EB8Edotbelow"
       , "1EB9edotbelow"
       , "1EBAEhookabove"
       , "1EBBehookabove"
       , "1EBCEtilde"
       , "1EBDetilde"
       , "1EBEEcircumflexacute"
       , "1EBFecircumflexacute"
       , "1EC0Ecircumflexgrave"
       , "1EC1ecircumflexgrave"
       , "1EC2Ecircumflexhookabove"
       , "1EC3ecircumflexhookabove"
       , "1EC4Ecircumflextilde"
       , "1EC5ecircumflextilde"
       , "1EC6Ecircumflexdotbelow"
       , "1EC7ecircumflexdotbelow"
       , "1EC8Ihookabove"
       , "1EC9ihookabove"
       , "1ECAIdotbelow"
       , "1ECBidotbelow"
       , "1ECCOdotbelow"
       , "1ECDodotbelow"
       , "1ECEOhookabove"
       , "1ECFohookabove"
       , "1ED0Ocircumflexacute"
       , "1ED1ocircumflexacute"
       , "1ED2Ocircumflexgrave"
       , "1ED3ocircumflexgrave"
       , "1ED4Ocircumflexhookabove"
       , "1ED5ocircumflexhookabove"
       , "1ED6Ocircumflextilde"
       , "1ED7ocircumflextilde"
       , "1ED8Ocircumflexdotbelow"
       , "1ED9ocircumflexdotbelow"
       , "1EDAOhornacute"
       , "1EDBohornacute"
       , "1EDCOhorngrave"
       , "1EDDohorngrave"
       , "1EDEOhornhookabove"
       , "1EDFohornhookabove"
       , "1EE0Ohorntilde"
       , "1EE1ohorntilde"
       , "1EE2Ohorndotbelow"
       , "1EE3ohorndotbelow"
       , "1EE4Udotbelow"
       , "1EE5udotbelow"
       , "1EE6Uhookabove"
       , "1EE7uhookabove"
       , "1EE8Uhornacute"
       , "1EE9uhornacute"
       , "1EEAUhorngrave"
       , "1EEBuhorngrave"
       , "1EECUhornhookabove"
       , "1EEDuhornhookabove"
       , "1EEEUhorntilde"
       , "1EEFuhorntilde"
       , "1EF0Uhorndotbelow"
       , "1EF1uhorndotbelow"
       , "1EF2Ygrave"
       , "1EF3ygrave"
       , "1EF4Ydotbelow"
       , "1EF5ydotbelow"
       , "1EF6Yhookabove"
       , "1EF7yhookabove"
       , "1EF8Ytilde"
       , "1EF9ytilde"
       , "2002enspace"
       , "200Bzerowidthspace"
       , "200Cafii61664"
       , "200Dafii301"
       , "200Eafii299"
       , "200Fafii300"
       , "2010hyphentwo"
       , "2012figuredash"
       , "2013endash"
       , "2014emdash"
       , "2015afii00208"
       , "2016dblverticalbar"
       , "2017underscoredbl"
       , "2018quoteleft"
       , "2019quoteright"
       , "201Aquotesinglbase"
       , "201Bquotereversed"
       , "201Cquotedblleft"
       , "201Dquotedblright"
       , "201Equotedblbase"
       , "2020dagger"
       , "2021daggerdbl"
       , "2022bullet"
       , "2024onedotenleader"
       , "2025twodotenleader"
       , "2026ellipsis"
       , "202Cafii61573"
       , "202Dafii61574"
       , "202Eafii61575"
       , "2030perthousand"
       , "2032minute"
       , "2033second"
       , "2035primereversed"
       , "2039guilsinglleft"
       , "203Aguilsinglright"
       , "203Breferencemark"
       , "203Cexclamdbl"
       , "203Eoverline"
       , "2042asterism"
       , "2044fraction"
       , "2070zerosuperior"
       , "2074foursuperior"
       , "2075fivesuperior"
       , "2076sixsuperior"
       , "2077sevensuperior"
       , "2078eightsuperior"
       , "2079ninesuperior"
       , "207Aplussuperior"
       , "207Cequalsuperior"
       , "207Dparenleftsuperior"
       , "207Eparenrightsuperior"
       , "207Fnsuperior"
       , "2080zeroinferior"
       , "2081oneinferior"
       , "2082twoinferior"
       , "2083threeinferior"
       , "2084fourinferior"
       , "2085fiveinferior"
       , "2086sixinferior"
       , "2087seveninferior"
       , "2088eightinferior"
       , "2089nineinferior"
       , "208Dparenleftinferior"
       , "208Eparenrightinferior"
       , "20A1colonmonetary"
       , "20A2cruzeiro"
       , "20A3franc"
       , "20A4afii08941"
       , "20A7peseta"
       , "20A9won"
       , "20AAafii57636"
       , "20ABdong"
       , "20ACEuro"
       , "2103centigrade"
       , "2105afii61248"
       , "2109fahrenheit"
       , "2111Ifraktur"
       , "2113afii61289"
       , "2116afii61352"
       , "2118weierstrass"
       , "211CRfraktur"
       , "211Eprescription"
       , "2121telephone"
       , "2122trademark"
       , "2126Omega"
       , "212Bangstrom"
       , "212Eestimated"
       , "2135aleph"
       , "2153onethird"
       , "2154twothirds"
       , "215Boneeighth"
       , "215Cthreeeighths"
       , "215Dfiveeighths"
       , "215Eseveneighths"
       , "2160Oneroman"
       , "2161Tworoman"
       , "2162Threeroman"
       , "2163Fourroman"
       , "2164Fiveroman"
       , "2165Sixroman"
       , "2166Sevenroman"
       , "2167Eightroman"
       , "2168Nineroman"
       , "2169Tenroman"
       , "216AElevenroman"
       , "216BTwelveroman"
       , "2170oneroman"
       , "2171tworoman"
       , "2172threeroman"
       , "2173fourroman"
       , "2174fiveroman"
       , "2175sixroman"
       , "2176sevenroman"
       , "2177eightroman"
       , "2178nineroman"
       , "2179tenroman"
       , "217Aelevenroman"
       , "217Btwelveroman"
       , "2190arrowleft"
       , "2191arrowup"
       , "2192arrowright"
       , "2193arrowdown"
       , "2194arrowboth"
       , "2195arrowupdn"
       , "2196arrowupleft"
       , "2197arrowupright"
       , "2198arrowdownright"
       , "2199arrowdownleft"
       , "21A8arrowupdnbse"
       , "21B5carriagereturn"
       , "21BCharpoonleftbarbup"
       , "21C0harpoonrightbarbup"
       , "21C4arrowrightoverleft"
       , "21C5arrowupleftofdown"
       , "21C6arrowleftoverright"
       , "21CDarrowleftdblstroke"
       , "21CFarrowrightdblstroke"
       , "21D0arrowdblleft"
       , "21D1arrowdblup"
       , "21D2arrowdblright"
       , "21D3arrowdbldown"
       , "21D4arrowdblboth"
       , "21DEpageup"
       , "21DFpagedown"
       , "21E0arrowdashleft"
       , "21E1arrowdashup"
       , "21E2arrowdashright"
       , "21E3arrowdashdown"
       , "21E4arrowtableft"
       , "21E5arrowtabright"
       , "21E6arrowleftwhite"
       , "21E7arrowupwhite"
       , "21E8arrowrightwhite"
       , "21E9arrowdownwhite"
       , "21EAcapslock"
       , "2200universal"
       , "2202partialdiff"
       , "2203existential"
       , "2205emptyset"
       , "2206Delta"
       , "2207gradient"
       , "2208element"
       , "2209notelement"
       , "220Bsuchthat"
       , "220Cnotcontains"
       , "220Fproduct"
       , "2211summation"
       , "2212minus"
       , "2213minusplus"
       , "2215divisionslash"
       , "2217asteriskmath"
       , "2219bulletoperator"
       , "221Aradical"
       , "221Dproportional"
       , "221Einfinity"
       , "221Forthogonal"
       , "2220angle"
       , "2223divides"
       , "2225parallel"
       , "2226notparallel"
       , "2227logicaland"
       , "2228logicalor"
       , "2229intersection"
       , "222Aunion"
       , "222Bintegral"
       , "222Cdblintegral"
       , "222Econtourintegral"
       , "2234therefore"
       , "2235because"
       , "2236ratio"
       , "2237proportion"
       , "223Csimilar"
       , "223Dreversedtilde"
       , "2243asymptoticallyequal"
       , "2245congruent"
       , "2248approxequal"
       , "224Callequal"
       , "2250approaches"
       , "2251geometricallyequal"
       , "2252approxequalorimage"
       , "2253imageorapproximatelyequal"
       , "2260notequal"
       , "2261equivalence"
       , "2262notidentical"
       , "2264lessequal"
       , "2265greaterequal"
       , "2266lessoverequal"
       , "2267greateroverequal"
       , "226Amuchless"
       , "226Bmuchgreater"
       , "226Enotless"
       , "226Fnotgreater"
       , "2270notlessnorequal"
       , "2271notgreaternorequal"
       , "2272lessorequivalent"
       , "2273greaterorequivalent"
       , "2276lessorgreater"
       , "2277greaterorless"
       , "2279notgreaternorless"
       , "227Aprecedes"
       , "227Bsucceeds"
       , "2280notprecedes"
       , "2281notsucceeds"
       , "2282propersubset"
       , "2283propersuperset"
       , "2284notsubset"
       , "2285notsuperset"
       , "2286reflexsubset"
       , "2287reflexsuperset"
       , "228Asubsetnotequal"
       , "228Bsupersetnotequal"
       , "2295circleplus"
       , "2296minuscircle"
       , "2297circlemultiply"
       , "2299circleot"
       , "22A3tackleft"
       , "22A4tackdown"
       , "22A5perpendicular"
       , "22BFrighttriangle"
       , "22C5dotmath"
       , "22CEcurlyor"
       , "22CFcurlyand"
       , "22DAlessequalorgreater"
       , "22DBgreaterequalorless"
       , "22EEellipsisvertical"
       , "2302house"
       , "2303control"
       , "2305projective"
       , "2310revlogicalnot"
       , "2312arc"
       , "2318propellor"
       , "2320integraltp"
       , "2321integralbt"
       , "2325option"
       , "2326deleteright"
       , "2327clear"
       , "2329angleleft"
       , "232Aangleright"
       , "232Bdeleteleft"
       , "2423blank"
       , "2460onecircle"
       , "2461twocircle"
       , "2462threecircle"
       , "2463fourcircle"
       , "2464fivecircle"
       , "2465sixcircle"
       , "2466sevencircle"
       , "2467eightcircle"
       , "2468ninecircle"
       , "2469tencircle"
       , "246Aelevencircle"
       , "246Btwelvecircle"
       , "246Cthirteencircle"
       , "246Dfourteencircle"
       , "246Efifteencircle"
       , "246Fsixteencircle"
       , "2470seventeencircle"
       , "2471eighteencircle"
       , "2472nineteencircle"
       , "2473twentycircle"
       , "2474oneparen"
       , "2475twoparen"
       , "2476threeparen"
       , "2477fourparen"
       , "2478fiveparen"
       , "2479sixparen"
       , "247Asevenparen"
       , "247Beightparen"
       , "247Cnineparen"
       , "247Dtenparen"
       , "247Eelevenparen"
       , "247Ftwelveparen"
       , "2480thirteenparen"
       , "2481fourteenparen"
       , "2482fifteenparen"
       , "2483sixteenparen"
       , "2484seventeenparen"
       , "2485eighteenparen"
       , "2486nineteenparen"
       , "2487twentyparen"
       , "2488oneperiod"
       , "2489twoperiod"
       , "248Athreeperiod"
       , "248Bfourperiod"
       , "248Cfiveperiod"
       , "248Dsixperiod"
       , "248Esevenperiod"
       , "248Feightperiod"
       , "2490nineperiod"
       , "2491tenperiod"
       , "2492elevenperiod"
       , "2493twelveperiod"
       , "2494thirteenperiod"
       , "2495fourteenperiod"
       , "2496fifteenperiod"
       , "2497sixteenperiod"
       , "2498seventeenperiod"
       , "2499eighteenperiod"
       , "249Anineteenperiod"
       , "249Btwentyperiod"
       , "249Caparen"
       , "249Dbparen"
       , "249Ecparen"
       , "249Fdparen"
       , "24A0eparen"
       , "24A1fparen"
       , "24A2gparen"
       , "24A3hparen"
       , "24A4iparen"
       , "24A5jparen"
       , "24A6kparen"
       , "24A7lparen"
       , "24A8mparen"
       , "24A9nparen"
       , "24AAoparen"
       , "24ABpparen"
       , "24ACqparen"
       , "24ADrparen"
       , "24AEsparen"
       , "24AFtparen"
       , "24B0uparen"
       , "24B1vparen"
       , "24B2wparen"
       , "24B3xparen"
       , "24B4yparen"
       , "24B5zparen"
       , "24B6Acircle"
       , "24B7Bcircle"
       , "24B8Ccircle"
       , "24B9Dcircle"
       , "24BAEcircle"
       , "24BBFcircle"
       , "24BCGcircle"
       , "24BDHcircle"
       , "24BEIcircle"
       , "24BFJcircle"
       , "24C0Kcircle"
       , "24C1Lcircle"
       , "24C2Mcircle"
       , "24C3Ncircle"
       , "24C4Ocircle"
       , "24C5Pcircle"
       , "24C6Qcircle"
       , "24C7Rcircle"
       , "24C8Scircle"
       , "24C9Tcircle"
       , "24CAUcircle"
       , "24CBVcircle"
       , "24CCWcircle"
       , "24CDXcircle"
       , "24CEYcircle"
       , "24CFZcircle"
       , "24D0acircle"
       , "24D1bcircle"
       , "24D2ccircle"
       , "24D3dcircle"
       , "24D4ecircle"
       , "24D5fcircle"
       , "24D6gcircle"
       , "24D7hcircle"
       , "24D8icircle"
       , "24D9jcircle"
       , "24DAkcircle"
       , "24DBlcircle"
       , "24DCmcircle"
       , "24DDncircle"
       , "24DEocircle"
       , "24DFpcircle"
       , "24E0qcircle"
       , "24E1rcircle"
       , "24E2scircle"
       , "24E3tcircle"
       , "24E4ucircle"
       , "24E5vcircle"
       , "24E6wcircle"
       , "24E7xcircle"
       , "24E8ycircle"
       , "24E9zcircle"
       , "2500SF100000"
       , "2502SF110000"
       , "250CSF010000"
       , "2510SF030000"
       , "2514SF020000"
       , "2518SF040000"
       , "251CSF080000"
       , "2524SF090000"
       , "252CSF060000"
       , "2534SF070000"
       , "253CSF050000"
       , "2550SF430000"
       , "2551SF240000"
       , "2552SF510000"
       , "2553SF520000"
       , "2554SF390000"
       , "2555SF220000"
       , "2556SF210000"
       , "2557SF250000"
       , "2558SF500000"
       , "2559SF490000"
       , "255ASF380000"
       , "255BSF280000"
       , "255CSF270000"
       , "255DSF260000"
       , "255ESF360000"
       , "255FSF370000"
       , "2560SF420000"
       , "2561SF190000"
       , "2562SF200000"
       , "2563SF230000"
       , "2564SF470000"
       , "2565SF480000"
       , "2566SF410000"
       , "2567SF450000"
       , "2568SF460000"
       , "2569SF400000"
       , "256ASF540000"
       , "256BSF530000"
       , "256CSF440000"
       , "2580upblock"
       , "2584dnblock"
       , "2588block"
       , "258Clfblock"
       , "2590rtblock"
       , "2591ltshade"
       , "2592shade"
       , "2593dkshade"
       , "25A0filledbox"
       , "25A1H22073"
       , "25A3squarewhitewithsmallblack"
       , "25A4squarehorizontalfill"
       , "25A5squareverticalfill"
       , "25A6squareorthogonalcrosshatchfill"
       , "25A7squareupperlefttolowerrightfill"
       , "25A8squareupperrighttolowerleftfill"
       , "25A9squarediagonalcrosshatchfill"
       , "25AAH18543"
       , "25ABH18551"
       , "25ACfilledrect"
       , "25B2triagup"
       , "25B3whiteuppointingtriangle"
       , "25B4blackuppointingsmalltriangle"
       , "25B5whiteuppointingsmalltriangle"
       , "25B6blackrightpointingtriangle"
       , "25B7whiterightpointingtriangle"
       , "25B9whiterightpointingsmalltriangle"
       , "25BAtriagrt"
       , "25BCtriagdn"
       , "25BDwhitedownpointingtriangle"
       , "25BFwhitedownpointingsmalltriangle"
       , "25C0blackleftpointingtriangle"
       , "25C1whiteleftpointingtriangle"
       , "25C3whiteleftpointingsmalltriangle"
       , "25C4triaglf"
       , "25C6blackdiamond"
       , "25C7whitediamond"
       , "25C8whitediamondcontainingblacksmalldiamond"
       , "25C9fisheye"
       , "25CAlozenge"
       , "25CBcircle"
       , "25CCdottedcircle"
       , "25CEbullseye"
       , "25CFH18533"
       , "25D0circlewithlefthalfblack"
       , "25D1circlewithrighthalfblack"
       , "25D8invbullet"
       , "25D9invcircle"
       , "25E2blacklowerrighttriangle"
       , "25E3blacklowerlefttriangle"
       , "25E4blackupperlefttriangle"
       , "25E5blackupperrighttriangle"
       , "25E6openbullet"
       , "25EFlargecircle"
       , "2605blackstar"
       , "2606whitestar"
       , "260Etelephoneblack"
       , "260Fwhitetelephone"
       , "261Cpointingindexleftwhite"
       , "261Dpointingindexupwhite"
       , "261Epointingindexrightwhite"
       , "261Fpointingindexdownwhite"
       , "262Fyinyang"
       , "263Asmileface"
       , "263Binvsmileface"
       , "263Csun"
       , "2640female"
       , "2641earth"
       , "2642male"
       , "2660spade"
       , "2661heartsuitwhite"
       , "2662diamondsuitwhite"
       , "2663club"
       , "2664spadesuitwhite"
       , "2665heart"
       , "2666diamond"
       , "2667clubsuitwhite"
       , "2668hotsprings"
       , "2669quarternote"
       , "266Amusicalnote"
       , "266Bmusicalnotedbl"
       , "266Cbeamedsixteenthnotes"
       , "266Dmusicflatsign"
       , "266Fmusicsharpsign"
       , "2713checkmark"
       , "278Aonecircleinversesansserif"
       , "278Btwocircleinversesansserif"
       , "278Cthreecircleinversesansserif"
       , "278Dfourcircleinversesansserif"
       , "278Efivecircleinversesansserif"
       , "278Fsixcircleinversesansserif"
       , "2790sevencircleinversesansserif"
       , "2791eightcircleinversesansserif"
       , "2792ninecircleinversesansserif"
       , "279Earrowrightheavy"
       , "3000ideographicspace"
       , "3001ideographiccomma"
       , "3002ideographicperiod"
       , "3003dittomark"
       , "3004jis"
       , "3005ideographiciterationmark"
       , "3006ideographicclose"
       , "3007ideographiczero"
       , "3008anglebracketleft"
       , "3009anglebracketright"
       , "300Adblanglebracketleft"
       , "300Bdblanglebracketright"
       , "300Ccornerbracketleft"
       , "300Dcornerbracketright"
       , "300Ewhitecornerbracketleft"
       , "300Fwhitecornerbracketright"
       , "3010blacklenticularbracketleft"
       , "3011blacklenticularbracketright"
       , "3012postalmark"
       , "3013getamark"
       , "3014tortoiseshellbracketleft"
       , "3015tortoiseshellbracketright"
       , "3016whitelenticularbracketleft"
       , "3017whitelenticularbracketright"
       , "3018whitetortoiseshellbracketleft"
       , "3019whitetortoiseshellbracketright"
       , "301Cwavedash"
       , "301Dquotedblprimereversed"
       , "301Equotedblprime"
       , "3020postalmarkface"
       , "3021onehangzhou"
       , "3022twohangzhou"
       , "3023threehangzhou"
       , "3024fourhangzhou"
       , "3025fivehangzhou"
       , "3026sixhangzhou"
       , "3027sevenhangzhou"
       , "3028eighthangzhou"
       , "3029ninehangzhou"
       , "3036circlepostalmark"
       , "3041asmallhiragana"
       , "3042ahiragana"
       , "3043ismallhiragana"
       , "3044ihiragana"
       , "3045usmallhiragana"
       , "3046uhiragana"
       , "3047esmallhiragana"
       , "3048ehiragana"
       , "3049osmallhiragana"
       , "304Aohiragana"
       , "304Bkahiragana"
       , "304Cgahiragana"
       , "304Dkihiragana"
       , "304Egihiragana"
       , "304Fkuhiragana"
       , "3050guhiragana"
       , "3051kehiragana"
       , "3052gehiragana"
       , "3053kohiragana"
       , "3054gohiragana"
       , "3055sahiragana"
       , "3056zahiragana"
       , "3057sihiragana"
       , "3058zihiragana"
       , "3059suhiragana"
       , "305Azuhiragana"
       , "305Bsehiragana"
       , "305Czehiragana"
       , "305Dsohiragana"
       , "305Ezohiragana"
       , "305Ftahiragana"
       , "3060dahiragana"
       , "3061tihiragana"
       , "3062dihiragana"
       , "3063tusmallhiragana"
       , "3064tuhiragana"
       , "3065duhiragana"
       , "3066tehiragana"
       , "3067dehiragana"
       , "3068tohiragana"
       , "3069dohiragana"
       , "306Anahiragana"
       , "306Bnihiragana"
       , "306Cnuhiragana"
       , "306Dnehiragana"
       , "306Enohiragana"
       , "306Fhahiragana"
       , "3070bahiragana"
       , "3071pahiragana"
       , "3072hihiragana"
       , "3073bihiragana"
       , "3074pihiragana"
       , "3075huhiragana"
       , "3076buhiragana"
       , "3077puhiragana"
       , "3078hehiragana"
       , "3079behiragana"
       , "307Apehiragana"
       , "307Bhohiragana"
       , "307Cbohiragana"
       , "307Dpohiragana"
       , "307Emahiragana"
       , "307Fmihiragana"
       , "3080muhiragana"
       , "3081mehiragana"
       , "3082mohiragana"
       , "3083yasmallhiragana"
       , "3084yahiragana"
       , "3085yusmallhiragana"
       , "3086yuhiragana"
       , "3087yosmallhiragana"
       , "3088yohiragana"
       , "3089rahiragana"
       , "308Arihiragana"
       , "308Bruhiragana"
       , "308Crehiragana"
       , "308Drohiragana"
       , "308Ewasmallhiragana"
       , "308Fwahiragana"
       , "3090wihiragana"
       , "3091wehiragana"
       , "3092wohiragana"
       , "3093nhiragana"
       , "3094vuhiragana"
       , "309Bvoicedmarkkana"
       , "309Csemivoicedmarkkana"
       , "309Diterationhiragana"
       , "309Evoicediterationhiragana"
       , "30A1asmallkatakana"
       , "30A2akatakana"
       , "30A3ismallkatakana"
       , "30A4ikatakana"
       , "30A5usmallkatakana"
       , "30A6ukatakana"
       , "30A7esmallkatakana"
       , "30A8ekatakana"
       , "30A9osmallkatakana"
       , "30AAokatakana"
       , "30ABkakatakana"
       , "30ACgakatakana"
       , "30ADkikatakana"
       , "30AEgikatakana"
       , "30AFkukatakana"
       , "30B0gukatakana"
       , "30B1kekatakana"
       , "30B2gekatakana"
       , "30B3kokatakana"
       , "30B4gokatakana"
       , "30B5sakatakana"
       , "30B6zakatakana"
       , "30B7sikatakana"
       , "30B8zikatakana"
       , "30B9sukatakana"
       , "30BAzukatakana"
       , "30BBsekatakana"
       , "30BCzekatakana"
       , "30BDsokatakana"
       , "30BEzokatakana"
       , "30BFtakatakana"
       , "30C0dakatakana"
       , "30C1tikatakana"
       , "30C2dikatakana"
       , "30C3tusmallkatakana"
       , "30C4tukatakana"
       , "30C5dukatakana"
       , "30C6tekatakana"
       , "30C7dekatakana"
       , "30C8tokatakana"
       , "30C9dokatakana"
       , "30CAnakatakana"
       , "30CBnikatakana"
       , "30CCnukatakana"
       , "30CDnekatakana"
       , "30CEnokatakana"
       , "30CFhakatakana"
       , "30D0bakatakana"
       , "30D1pakatakana"
       , "30D2hikatakana"
       , "30D3bikatakana"
       , "30D4pikatakana"
       , "30D5hukatakana"
       , "30D6bukatakana"
       , "30D7pukatakana"
       , "30D8hekatakana"
       , "30D9bekatakana"
       , "30DApekatakana"
       , "30DBhokatakana"
       , "30DCbokatakana"
       , "30DDpokatakana"
       , "30DEmakatakana"
       , "30DFmikatakana"
       , "30E0mukatakana"
       , "30E1mekatakana"
       , "30E2mokatakana"
       , "30E3yasmallkatakana"
       , "30E4yakatakana"
       , "30E5yusmallkatakana"
       , "30E6yukatakana"
       , "30E7yosmallkatakana"
       , "30E8yokatakana"
       , "30E9rakatakana"
       , "30EArikatakana"
       , "30EBrukatakana"
       , "30ECrekatakana"
       , "30EDrokatakana"
       , "30EEwasmallkatakana"
       , "30EFwakatakana"
       , "30F0wikatakana"
       , "30F1wekatakana"
       , "30F2wokatakana"
       , "30F3nkatakana"
       , "30F4vukatakana"
       , "30F5kasmallkatakana"
       , "30F6kesmallkatakana"
       , "30F7vakatakana"
       , "30F8vikatakana"
       , "30F9vekatakana"
       , "30FAvokatakana"
       , "30FBdotkatakana"
       , "30FCprolongedkana"
       , "30FDiterationkatakana"
       , "30FEvoicediterationkatakana"
       , "3105bbopomofo"
       , "3106pbopomofo"
       , "3107mbopomofo"
       , "3108fbopomofo"
       , "3109dbopomofo"
       , "310Atbopomofo"
       , "310Bnbopomofo"
       , "310Clbopomofo"
       , "310Dgbopomofo"
       , "310Ekbopomofo"
       , "310Fhbopomofo"
       , "3110jbopomofo"
       , "3111qbopomofo"
       , "3112xbopomofo"
       , "3113zhbopomofo"
       , "3114chbopomofo"
       , "3115shbopomofo"
       , "3116rbopomofo"
       , "3117zbopomofo"
       , "3118cbopomofo"
       , "3119sbopomofo"
       , "311Aabopomofo"
       , "311Bobopomofo"
       , "311Cebopomofo"
       , "311Dehbopomofo"
       , "311Eaibopomofo"
       , "311Feibopomofo"
       , "3120aubopomofo"
       , "3121oubopomofo"
       , "3122anbopomofo"
       , "3123enbopomofo"
       , "3124angbopomofo"
       , "3125engbopomofo"
       , "3126erbopomofo"
       , "3127ibopomofo"
       , "3128ubopomofo"
       , "3129iubopomofo"
       , "3131kiyeokkorean"
       , "3132ssangkiyeokkorean"
       , "3133kiyeoksioskorean"
       , "3134nieunkorean"
       , "3135nieuncieuckorean"
       , "3136nieunhieuhkorean"
       , "3137tikeutkorean"
       , "3138ssangtikeutkorean"
       , "3139rieulkorean"
       , "313Arieulkiyeokkorean"
       , "313Brieulmieumkorean"
       , "313Crieulpieupkorean"
       , "313Drieulsioskorean"
       , "313Erieulthieuthkorean"
       , "313Frieulphieuphkorean"
       , "3140rieulhieuhkorean"
       , "3141mieumkorean"
       , "3142pieupkorean"
       , "3143ssangpieupkorean"
       , "3144pieupsioskorean"
       , "3145sioskorean"
       , "3146ssangsioskorean"
       , "3147ieungkorean"
       , "3148cieuckorean"
       , "3149ssangcieuckorean"
       , "314Achieuchkorean"
       , "314Bkhieukhkorean"
       , "314Cthieuthkorean"
       , "314Dphieuphkorean"
       , "314Ehieuhkorean"
       , "314Fakorean"
       , "3150aekorean"
       , "3151yakorean"
       , "3152yaekorean"
       , "3153eokorean"
       , "3154ekorean"
       , "3155yeokorean"
       , "3156yekorean"
       , "3157okorean"
       , "3158wakorean"
       , "3159waekorean"
       , "315Aoekorean"
       , "315Byokorean"
       , "315Cukorean"
       , "315Dweokorean"
       , "315Ewekorean"
       , "315Fwikorean"
       , "3160yukorean"
       , "3161eukorean"
       , "3162yikorean"
       , "3163ikorean"
       , "3164hangulfiller"
       , "3165ssangnieunkorean"
       , "3166nieuntikeutkorean"
       , "3167nieunsioskorean"
       , "3168nieunpansioskorean"
       , "3169rieulkiyeoksioskorean"
       , "316Arieultikeutkorean"
       , "316Brieulpieupsioskorean"
       , "316Crieulpansioskorean"
       , "316Drieulyeorinhieuhkorean"
       , "316Emieumpieupkorean"
       , "316Fmieumsioskorean"
       , "3170mieumpansioskorean"
       , "3171kapyeounmieumkorean"
       , "3172pieupkiyeokkorean"
       , "3173pieuptikeutkorean"
       , "3174pieupsioskiyeokkorean"
       , "3175pieupsiostikeutkorean"
       , "3176pieupcieuckorean"
       , "3177pieupthieuthkorean"
       , "3178kapyeounpieupkorean"
       , "3179kapyeounssangpieupkorean"
       , "317Asioskiyeokkorean"
       , "317Bsiosnieunkorean"
       , "317Csiostikeutkorean"
       , "317Dsiospieupkorean"
       , "317Esioscieuckorean"
       , "317Fpansioskorean"
       , "3180ssangieungkorean"
       , "3181yesieungkorean"
       , "3182yesieungsioskorean"
       , "3183yesieungpansioskorean"
       , "3184kapyeounphieuphkorean"
       , "3185ssanghieuhkorean"
       , "3186yeorinhieuhkorean"
       , "3187yoyakorean"
       , "3188yoyaekorean"
       , "3189yoikorean"
       , "318Ayuyeokorean"
       , "318Byuyekorean"
       , "318Cyuikorean"
       , "318Daraeakorean"
       , "318Earaeaekorean"
       , "3200kiyeokparenkorean"
       , "3201nieunparenkorean"
       , "3202tikeutparenkorean"
       , "3203rieulparenkorean"
       , "3204mieumparenkorean"
       , "3205pieupparenkorean"
       , "3206siosparenkorean"
       , "3207ieungparenkorean"
       , "3208cieucparenkorean"
       , "3209chieuchparenkorean"
       , "320Akhieukhparenkorean"
       , "320Bthieuthparenkorean"
       , "320Cphieuphparenkorean"
       , "320Dhieuhparenkorean"
       , "320Ekiyeokaparenkorean"
       , "320Fnieunaparenkorean"
       , "3210tikeutaparenkorean"
       , "3211rieulaparenkorean"
       , "3212mieumaparenkorean"
       , "3213pieupaparenkorean"
       , "3214siosaparenkorean"
       , "3215ieungaparenkorean"
       , "3216cieucaparenkorean"
       , "3217chieuchaparenkorean"
       , "3218khieukhaparenkorean"
       , "3219thieuthaparenkorean"
       , "321Aphieuphaparenkorean"
       , "321Bhieuhaparenkorean"
       , "321Ccieucuparenkorean"
       , "3220oneideographicparen"
       , "3221twoideographicparen"
       , "3222threeideographicparen"
       , "3223fourideographicparen"
       , "3224fiveideographicparen"
       , "3225sixideographicparen"
       , "3226sevenideographicparen"
       , "3227eightideographicparen"
       , "3228nineideographicparen"
       , "3229tenideographicparen"
       , "322Aideographicmoonparen"
       , "322Bideographicfireparen"
       , "322Cideographicwaterparen"
       , "322Dideographicwoodparen"
       , "322Eideographicmetalparen"
       , "322Fideographicearthparen"
       , "3230ideographicsunparen"
       , "3231ideographicstockparen"
       , "3232ideographichaveparen"
       , "3233ideographicsocietyparen"
       , "3234ideographicnameparen"
       , "3235ideographicspecialparen"
       , "3236ideographicfinancialparen"
       , "3237ideographiccongratulationparen"
       , "3238ideographiclaborparen"
       , "3239ideographicrepresentparen"
       , "323Aideographiccallparen"
       , "323Bideographicstudyparen"
       , "323Cideographicsuperviseparen"
       , "323Dideographicenterpriseparen"
       , "323Eideographicresourceparen"
       , "323Fideographicallianceparen"
       , "3240ideographicfestivalparen"
       , "3242ideographicselfparen"
       , "3243ideographicreachparen"
       , "3260kiyeokcirclekorean"
       , "3261nieuncirclekorean"
       , "3262tikeutcirclekorean"
       , "3263rieulcirclekorean"
       , "3264mieumcirclekorean"
       , "3265pieupcirclekorean"
       , "3266sioscirclekorean"
       , "3267ieungcirclekorean"
       , "3268cieuccirclekorean"
       , "3269chieuchcirclekorean"
       , "326Akhieukhcirclekorean"
       , "326Bthieuthcirclekorean"
       , "326Cphieuphcirclekorean"
       , "326Dhieuhcirclekorean"
       , "326Ekiyeokacirclekorean"
       , "326Fnieunacirclekorean"
       , "3270tikeutacirclekorean"
       , "3271rieulacirclekorean"
       , "3272mieumacirclekorean"
       , "3273pieupacirclekorean"
       , "3274siosacirclekorean"
       , "3275ieungacirclekorean"
       , "3276cieucacirclekorean"
       , "3277chieuchacirclekorean"
       , "3278khieukhacirclekorean"
       , "3279thieuthacirclekorean"
       , "327Aphieuphacirclekorean"
       , "327Bhieuhacirclekorean"
       , "327Fkoreanstandardsymbol"
       , "328Aideographmooncircle"
       , "328Bideographfirecircle"
       , "328Cideographwatercircle"
       , "328Dideographwoodcircle"
       , "328Eideographmetalcircle"
       , "328Fideographearthcircle"
       , "3290ideographsuncircle"
       , "3294ideographnamecircle"
       , "3296ideographicfinancialcircle"
       , "3298ideographiclaborcircle"
       , "3299ideographicsecretcircle"
       , "329Dideographicexcellentcircle"
       , "329Eideographicprintcircle"
       , "32A3ideographiccorrectcircle"
       , "32A4ideographichighcircle"
       , "32A5ideographiccentrecircle"
       , "32A6ideographiclowcircle"
       , "32A7ideographicleftcircle"
       , "32A8ideographicrightcircle"
       , "32A9ideographicmedicinecircle"
       , "3300apaatosquare"
       , "3303aarusquare"
       , "3305intisquare"
       , "330Dkaroriisquare"
       , "3314kirosquare"
       , "3315kiroguramusquare"
       , "3316kiromeetorusquare"
       , "3318guramusquare"
       , "331Ekooposquare"
       , "3322sentisquare"
       , "3323sentosquare"
       , "3326dorusquare"
       , "3327tonsquare"
       , "332Ahaitusquare"
       , "332Bpaasentosquare"
       , "3331birusquare"
       , "3333huiitosquare"
       , "3336hekutaarusquare"
       , "3339herutusquare"
       , "333Bpeezisquare"
       , "3342hoonsquare"
       , "3347mansyonsquare"
       , "3349mirisquare"
       , "334Amiribaarusquare"
       , "334Dmeetorusquare"
       , "334Eyaadosquare"
       , "3351rittorusquare"
       , "3357wattosquare"
       , "337Bheiseierasquare"
       , "337Csyouwaerasquare"
       , "337Dtaisyouerasquare"
       , "337Emeizierasquare"
       , "337Fcorporationsquare"
       , "3380paampssquare"
       , "3381nasquare"
       , "3382muasquare"
       , "3383masquare"
       , "3384kasquare"
       , "3385KBsquare"
       , "3386MBsquare"
       , "3387GBsquare"
       , "3388calsquare"
       , "3389kcalsquare"
       , "338Apfsquare"
       , "338Bnfsquare"
       , "338Cmufsquare"
       , "338Dmugsquare"
       , "338Esquaremg"
       , "338Fsquarekg"
       , "3390Hzsquare"
       , "3391khzsquare"
       , "3392mhzsquare"
       , "3393ghzsquare"
       , "3394thzsquare"
       , "3395mulsquare"
       , "3396mlsquare"
       , "3397dlsquare"
       , "3398klsquare"
       , "3399fmsquare"
       , "339Anmsquare"
       , "339Bmumsquare"
       , "339Csquaremm"
       , "339Dsquarecm"
       , "339Esquarekm"
       , "339Fmmsquaredsquare"
       , "33A0cmsquaredsquare"
       , "33A1squaremsquared"
       , "33A2kmsquaredsquare"
       , "33A3mmcubedsquare"
       , "33A4cmcubedsquare"
       , "33A5mcubedsquare"
       , "33A6kmcubedsquare"
       , "33A7moverssquare"
       , "33A8moverssquaredsquare"
       , "33A9pasquare"
       , "33AAkpasquare"
       , "33ABmpasquare"
       , "33ACgpasquare"
       , "33ADradsquare"
       , "33AEradoverssquare"
       , "33AFradoverssquaredsquare"
       , "33B0pssquare"
       , "33B1nssquare"
       , "33B2mussquare"
       , "33B3mssquare"
       , "33B4pvsquare"
       , "33B5nvsquare"
       , "33B6muvsquare"
       , "33B7mvsquare"
       , "33B8kvsquare"
       , "33B9mvmegasquare"
       , "33BApwsquare"
       , "33BBnwsquare"
       , "33BCmuwsquare"
       , "33BDmwsquare"
       , "33BEkwsquare"
       , "33BFmwmegasquare"
       , "33C0kohmsquare"
       , "33C1mohmsquare"
       , "33C2amsquare"
       , "33C3bqsquare"
       , "33C4squarecc"
       , "33C5cdsquare"
       , "33C6coverkgsquare"
       , "33C7cosquare"
       , "33C8dbsquare"
       , "33C9gysquare"
       , "33CAhasquare"
       , "33CBHPsquare"
       , "33CDKKsquare"
       , "33CEsquarekmcapital"
       , "33CFktsquare"
       , "33D0lmsquare"
       , "33D1squareln"
       , "33D2squarelog"
       , "33D3lxsquare"
       , "33D4mbsquare"
       , "33D5squaremil"
       , "33D6molsquare"
       , "33D8pmsquare"
       , "33DBsrsquare"
       , "33DCsvsquare"
       , "33DDwbsquare"
       , "5344twentyhangzhou"
       , "F6BEdotlessj"
       , "F6BFLL"
       , "F6C0ll"
       , "F6C3commaaccent"
       , "F6C4afii10063"
       , "F6C5afii10064"
       , "F6C6afii10192"
       , "F6C7afii10831"
       , "F6C8afii10832"
       , "F6C9Acute"
       , "F6CACaron"
       , "F6CBDieresis"
       , "F6CCDieresisAcute"
       , "F6CDDieresisGrave"
       , "F6CEGrave"
       , "F6CFHungarumlaut"
       , "F6D0Macron"
       , "F6D1cyrBreve"
       , "F6D2cyrFlex"
       , "F6D3dblGrave"
       , "F6D4cyrbreve"
       , "F6D5cyrflex"
       , "F6D6dblgrave"
       , "F6D7dieresisacute"
       , "F6D8dieresisgrave"
       , "F6D9copyrightserif"
       , "F6DAregisterserif"
       , "F6DBtrademarkserif"
       , "F6DConefitted"
       , "F6DDrupiah"
       , "F6DEthreequartersemdash"
       , "F6DFcentinferior"
       , "F6E0centsuperior"
       , "F6E1commainferior"
       , "F6E2commasuperior"
       , "F6E3dollarinferior"
       , "F6E4dollarsuperior"
       , "F6E5hypheninferior"
       , "F6E6hyphensuperior"
       , "F6E7periodinferior"
       , "F6E8periodsuperior"
       , "F6E9asuperior"
       , "F6EAbsuperior"
       , "F6EBdsuperior"
       , "F6ECesuperior"
       , "F6EDisuperior"
       , "F6EElsuperior"
       , "F6EFmsuperior"
       , "F6F0osuperior"
       , "F6F1rsuperior"
       , "F6F2ssuperior"
       , "F6F3tsuperior"
       , "F6F4Brevesmall"
       , "F6F5Caronsmall"
       , "F6F6Circumflexsmall"
       , "F6F7Dotaccentsmall"
       , "F6F8Hungarumlautsmall"
       , "F6F9Lslashsmall"
       , "F6FAOEsmall"
       , "F6FBOgoneksmall"
       , "F6FCRingsmall"
       , "F6FDScaronsmall"
       , "F6FETildesmall"
       , "F6FFZcaronsmall"
       , "F721exclamsmall"
       , "F724dollaroldstyle"
       , "F726ampersandsmall"
       , "F730zerooldstyle"
       , "F731oneoldstyle"
       , "F732twooldstyle"
       , "F733threeoldstyle"
       , "F734fouroldstyle"
       , "F735fiveoldstyle"
       , "F736sixoldstyle"
       , "F737sevenoldstyle"
       , "F738eightoldstyle"
       , "F739nineoldstyle"
       , "F73Fquestionsmall"
       , "F760Gravesmall"
       , "F761Asmall"
       , "F762Bsmall"
       , "F763Csmall"
       , "F764Dsmall"
       , "F765Esmall"
       , "F766Fsmall"
       , "F767Gsmall"
       , "F768Hsmall"
       , "F769Ismall"
       , "F76AJsmall"
       , "F76BKsmall"
       , "F76CLsmall"
       , "F76DMsmall"
       , "F76ENsmall"
       , "F76FOsmall"
       , "F770Psmall"
       , "F771Qsmall"
       , "F772Rsmall"
       , "F773Ssmall"
       , "F774Tsmall"
       , "F775Usmall"
       , "F776Vsmall"
       , "F777Wsmall"
       , "F778Xsmall"
       , "F779Ysmall"
       , "F77AZsmall"
       , "F7A1exclamdownsmall"
       , "F7A2centoldstyle"
       , "F7A8Dieresissmall"
       , "F7AFMacronsmall"
       , "F7B4Acutesmall"
       , "F7B8Cedillasmall"
       , "F7BFquestiondownsmall"
       , "F7E0Agravesmall"
       , "F7E1Aacutesmall"
       , "F7E2Acircumflexsmall"
       , "F7E3Atildesmall"
       , "F7E4Adieresissmall"
       , "F7E5Aringsmall"
       , "F7E6AEsmall"
       , "F7E7Ccedillasmall"
       , "F7E8Egravesmall"
       , "F7E9Eacutesmall"
       , "F7EAEcircumflexsmall"
       , "F7EBEdieresissmall"
       , "F7ECIgravesmall"
       , "F7EDIacutesmall"
       , "F7EEIcircumflexsmall"
       , "F7EFIdieresissmall"
       , "F7F0Ethsmall"
       , "F7F1Ntildesmall"
       , "F7F2Ogravesmall"
       , "F7F3Oacutesmall"
       , "F7F4Ocircumflexsmall"
       , "F7F5Otildesmall"
       , "F7F6Odieresissmall"
       , "F7F8Oslashsmall"
       , "F7F9Ugravesmall"
       , "F7FAUacutesmall"
       , "F7FBUcircumflexsmall"
       , "F7FCUdieresissmall"
       , "F7FDYacutesmall"
       , "F7FEThornsmall"
       , "F7FFYdieresissmall"
       , "F884maihanakatleftthai"
       , "F885saraileftthai"
       , "F886saraiileftthai"
       , "F887saraueleftthai"
       , "F888saraueeleftthai"
       , "F889maitaikhuleftthai"
       , "F88Amaiekupperleftthai"
       , "F88Bmaieklowrightthai"
       , "F88Cmaieklowleftthai"
       , "F88Dmaithoupperleftthai"
       , "F88Emaitholowrightthai"
       , "F88Fmaitholowleftthai"
       , "F890maitriupperleftthai"
       , "F891maitrilowrightthai"
       , "F892maitrilowleftthai"
       , "F893maichattawaupperleftthai"
       , "F894maichattawalowrightthai"
       , "F895maichattawalowleftthai"
       , "F896thanthakhatupperleftthai"
       , "F897thanthakhatlowrightthai"
       , "F898thanthakhatlowleftthai"
       , "F899nikhahitleftthai"
       , "F8E5radicalex"
       , "F8E6arrowvertex"
       , "F8E7arrowhorizex"
       , "F8E8registersans"
       , "F8E9copyrightsans"
       , "F8EAtrademarksans"
       , "F8EBparenlefttp"
       , "F8ECparenleftex"
       , "F8EDparenleftbt"
       , "F8EEbracketlefttp"
       , "F8EFbracketleftex"
       , "F8F0bracketleftbt"
       , "F8F1bracelefttp"
       , "F8F2braceleftmid"
       , "F8F3braceleftbt"
       , "F8F4braceex"
       , "F8F5integralex"
       , "F8F6parenrighttp"
       , "F8F7parenrightex"
       , "F8F8parenrightbt"
       , "F8F9bracketrighttp"
       , "F8FAbracketrightex"
       , "F8FBbracketrightbt"
       , "F8FCbracerighttp"
       , "F8FDbracerightmid"
       , "F8FEbracerightbt"
       , "F8FFapple"
       , "FB00ff"
       , "FB01fi"
       , "FB02fl"
       , "FB03ffi"
       , "FB04ffl"
       , "FB1Fafii57705"
       , "FB20ayinaltonehebrew"
       , "FB2Aafii57694"
       , "FB2Bafii57695"
       , "FB2Cshindageshshindot"
       , "FB2Dshindageshsindot"
       , "FB2Ealefpatahhebrew"
       , "FB2Falefqamatshebrew"
       , "FB30alefdageshhebrew"
       , "FB31betdagesh"
       , "FB32gimeldagesh"
       , "FB33daletdagesh"
       , "FB34hedagesh"
       , "FB35afii57723"
       , "FB36zayindagesh"
       , "FB38tetdagesh"
       , "FB39yoddagesh"
       , "FB3Afinalkafdagesh"
       , "FB3Bkafdagesh"
       , "FB3Clameddagesh"
       , "FB3Ememdagesh"
       , "FB40nundagesh"
       , "FB41samekhdagesh"
       , "FB43pefinaldageshhebrew"
       , "FB44pedagesh"
       , "FB46tsadidagesh"
       , "FB47qofdagesh"
       , "FB48reshdageshhebrew"
       , "FB49shindagesh"
       , "FB4Atavdagesh"
       , "FB4Bafii57700"
       , "FB4Cbetrafehebrew"
       , "FB4Dkafrafehebrew"
       , "FB4Eperafehebrew"
       , "FB4Faleflamedhebrew"
       , "FB57pehfinalarabic"
       , "FB58pehinitialarabic"
       , "FB59pehmedialarabic"
       , "FB67ttehfinalarabic"
       , "FB68ttehinitialarabic"
       , "FB69ttehmedialarabic"
       , "FB6Bvehfinalarabic"
       , "FB6Cvehinitialarabic"
       , "FB6Dvehmedialarabic"
       , "FB7Btchehfinalarabic"
       , "FB7Ctchehinitialarabic"
       , "FB7Dtchehmedialarabic"
       , "FB89ddalfinalarabic"
       , "FB8Bjehfinalarabic"
       , "FB8Drrehfinalarabic"
       , "FB93gaffinalarabic"
       , "FB94gafinitialarabic"
       , "FB95gafmedialarabic"
       , "FB9Fnoonghunnafinalarabic"
       , "FBA4hehhamzaaboveisolatedarabic"
       , "FBA5hehhamzaabovefinalarabic"
       , "FBA7hehfinalaltonearabic"
       , "FBA8hehinitialaltonearabic"
       , "FBA9hehmedialaltonearabic"
       , "FBAFyehbarreefinalarabic"
       , "FC08behmeemisolatedarabic"
       , "FC0Btehjeemisolatedarabic"
       , "FC0Ctehhahisolatedarabic"
       , "FC0Etehmeemisolatedarabic"
       , "FC48meemmeemisolatedarabic"
       , "FC4Bnoonjeemisolatedarabic"
       , "FC4Enoonmeemisolatedarabic"
       , "FC58yehmeemisolatedarabic"
       , "FC5Eshaddadammatanarabic"
       , "FC5Fshaddakasratanarabic"
       , "FC60shaddafathaarabic"
       , "FC61shaddadammaarabic"
       , "FC62shaddakasraarabic"
       , "FC6Dbehnoonfinalarabic"
       , "FC73tehnoonfinalarabic"
       , "FC8Dnoonnoonfinalarabic"
       , "FC94yehnoonfinalarabic"
       , "FC9Fbehmeeminitialarabic"
       , "FCA1tehjeeminitialarabic"
       , "FCA2tehhahinitialarabic"
       , "FCA4tehmeeminitialarabic"
       , "FCC9lamjeeminitialarabic"
       , "FCCAlamhahinitialarabic"
       , "FCCBlamkhahinitialarabic"
       , "FCCClammeeminitialarabic"
       , "FCD1meemmeeminitialarabic"
       , "FCD2noonjeeminitialarabic"
       , "FCD5noonmeeminitialarabic"
       , "FCDDyehmeeminitialarabic"
       , "FD3Eparenleftaltonearabic"
       , "FD3Fparenrightaltonearabic"
       , "FD88lammeemhahinitialarabic"
       , "FDF2lamlamhehisolatedarabic"
       , "FDFAsallallahoualayhewasallamarabic"
       , "FE30twodotleadervertical"
       , "FE31emdashvertical"
       , "FE32endashvertical"
       , "FE33underscorevertical"
       , "FE34wavyunderscorevertical"
       , "FE35parenleftvertical"
       , "FE36parenrightvertical"
       , "FE37braceleftvertical"
       , "FE38bracerightvertical"
       , "FE39tortoiseshellbracketleftvertical"
       , "FE3Atortoiseshellbracketrightvertical"
       , "FE3Bblacklenticularbracketleftvertical"
       , "FE3Cblacklenticularbracketrightvertical"
       , "FE3Ddblanglebracketleftvertical"
       , "FE3Edblanglebracketrightvertical"
       , "FE3Fanglebracketleftvertical"
       , "FE40anglebracketrightvertical"
       , "FE41cornerbracketleftvertical"
       , "FE42cornerbracketrightvertical"
       , "FE43whitecornerbracketleftvertical"
       , "FE44whitecornerbracketrightvertical"
       , "FE49overlinedashed"
       , "FE4Aoverlinecenterline"
       , "FE4Boverlinewavy"
       , "FE4Coverlinedblwavy"
       , "FE4Dlowlinedashed"
       , "FE4Elowlinecenterline"
       , "FE4Funderscorewavy"
       , "FE50commasmall"
       , "FE52periodsmall"
       , "FE54semicolonsmall"
       , "FE55colonsmall"
       , "FE59parenleftsmall"
       , "FE5Aparenrightsmall"
       , "FE5Bbraceleftsmall"
       , "FE5Cbracerightsmall"
       , "FE5Dtortoiseshellbracketleftsmall"
       , "FE5Etortoiseshellbracketrightsmall"
       , "FE5Fnumbersignsmall"
       , "FE61asterisksmall"
       , "FE62plussmall"
       , "FE63hyphensmall"
       , "FE64lesssmall"
       , "FE65greatersmall"
       , "FE66equalsmall"
       , "FE69dollarsmall"
       , "FE6Apercentsmall"
       , "FE6Batsmall"
       , "FE82alefmaddaabovefinalarabic"
       , "FE84alefhamzaabovefinalarabic"
       , "FE86wawhamzaabovefinalarabic"
       , "FE88alefhamzabelowfinalarabic"
       , "FE8Ayehhamzaabovefinalarabic"
       , "FE8Byehhamzaaboveinitialarabic"
       , "FE8Cyehhamzaabovemedialarabic"
       , "FE8Ealeffinalarabic"
       , "FE90behfinalarabic"
       , "FE91behinitialarabic"
       , "FE92behmedialarabic"
       , "FE94tehmarbutafinalarabic"
       , "FE96tehfinalarabic"
       , "FE97tehinitialarabic"
       , "FE98tehmedialarabic"
       , "FE9Athehfinalarabic"
       , "FE9Bthehinitialarabic"
       , "FE9Cthehmedialarabic"
       , "FE9Ejeemfinalarabic"
       , "FE9Fjeeminitialarabic"
       , "FEA0jeemmedialarabic"
       , "FEA2hahfinalarabic"
       , "FEA3hahinitialarabic"
       , "FEA4hahmedialarabic"
       , "FEA6khahfinalarabic"
       , "FEA7khahinitialarabic"
       , "FEA8khahmedialarabic"
       , "FEAAdalfinalarabic"
       , "FEACthalfinalarabic"
       , "FEAErehfinalarabic"
       , "FEB0zainfinalarabic"
       , "FEB2seenfinalarabic"
       , "FEB3seeninitialarabic"
       , "FEB4seenmedialarabic"
       , "FEB6sheenfinalarabic"
       , "FEB7sheeninitialarabic"
       , "FEB8sheenmedialarabic"
       , "FEBAsadfinalarabic"
       , "FEBBsadinitialarabic"
       , "FEBCsadmedialarabic"
       , "FEBEdadfinalarabic"
       , "FEBFdadinitialarabic"
       , "FEC0dadmedialarabic"
       , "FEC2tahfinalarabic"
       , "FEC3tahinitialarabic"
       , "FEC4tahmedialarabic"
       , "FEC6zahfinalarabic"
       , "FEC7zahinitialarabic"
       , "FEC8zahmedialarabic"
       , "FECAainfinalarabic"
       , "FECBaininitialarabic"
       , "FECCainmedialarabic"
       , "FECEghainfinalarabic"
       , "FECFghaininitialarabic"
       , "FED0ghainmedialarabic"
       , "FED2fehfinalarabic"
       , "FED3fehinitialarabic"
       , "FED4fehmedialarabic"
       , "FED6qaffinalarabic"
       , "FED7qafinitialarabic"
       , "FED8qafmedialarabic"
       , "FEDAkaffinalarabic"
       , "FEDBkafinitialarabic"
       , "FEDCkafmedialarabic"
       , "FEDElamfinalarabic"
       , "FEDFlaminitialarabic"
       , "FEE0lammedialarabic"
       , "FEE2meemfinalarabic"
       , "FEE3meeminitialarabic"
       , "FEE4meemmedialarabic"
       , "FEE6noonfinalarabic"
       , "FEE7nooninitialarabic"
       , "FEE8noonmedialarabic"
       , "FEEAhehfinalarabic"
       , "FEEBhehinitialarabic"
       , "FEEChehmedialarabic"
       , "FEEEwawfinalarabic"
       , "FEF0alefmaksurafinalarabic"
       , "FEF2yehfinalarabic"
       , "FEF3yehinitialarabic"
       , "FEF4yehmedialarabic"
       , "FEF5lamalefmaddaaboveisolatedarabic"
       , "FEF6lamalefmaddaabovefinalarabic"
       , "FEF7lamalefhamzaaboveisolatedarabic"
       , "FEF8lamalefhamzaabovefinalarabic"
       , "FEF9lamalefhamzabelowisolatedarabic"
       , "FEFAlamalefhamzabelowfinalarabic"
       , "FEFBlamalefisolatedarabic"
       , "FEFClamaleffinalarabic"
       , "FEFFzerowidthjoiner"
       , "FF01exclammonospace"
       , "FF02quotedblmonospace"
       , "FF03numbersignmonospace"
       , "FF04dollarmonospace"
       , "FF05percentmonospace"
       , "FF06ampersandmonospace"
       , "FF07quotesinglemonospace"
       , "FF08parenleftmonospace"
       , "FF09parenrightmonospace"
       , "FF0Aasteriskmonospace"
       , "FF0Bplusmonospace"
       , "FF0Ccommamonospace"
       , "FF0Dhyphenmonospace"
       , "FF0Eperiodmonospace"
       , "FF0Fslashmonospace"
       , "FF10zeromonospace"
       , "FF11onemonospace"
       , "FF12twomonospace"
       , "FF13threemonospace"
       , "FF14fourmonospace"
       , "FF15fivemonospace"
       , "FF16sixmonospace"
       , "FF17sevenmonospace"
       , "FF18eightmonospace"
       , "FF19ninemonospace"
       , "FF1Acolonmonospace"
       , "FF1Bsemicolonmonospace"
       , "FF1Clessmonospace"
       , "FF1Dequalmonospace"
       , "FF1Egreatermonospace"
       , "FF1Fquestionmonospace"
       , "FF20atmonospace"
       , "FF21Amonospace"
       , "FF22Bmonospace"
       , "FF23Cmonospace"
       , "FF24Dmonospace"
       , "FF25Emonospace"
       , "FF26Fmonospace"
       , "FF27Gmonospace"
       , "FF28Hmonospace"
       , "FF29Imonospace"
       , "FF2AJmonospace"
       , "FF2BKmonospace"
       , "FF2CLmonospace"
       , "FF2DMmonospace"
       , "FF2ENmonospace"
       , "FF2FOmonospace"
       , "FF30Pmonospace"
       , "FF31Qmonospace"
       , "FF32Rmonospace"
       , "FF33Smonospace"
       , "FF34Tmonospace"
       , "FF35Umonospace"
       , "FF36Vmonospace"
       , "FF37Wmonospace"
       , "FF38Xmonospace"
       , "FF39Ymonospace"
       , "FF3AZmonospace"
       , "FF3Bbracketleftmonospace"
       , "FF3Cbackslashmonospace"
       , "FF3Dbracketrightmonospace"
       , "FF3Easciicircummonospace"
       , "FF3Funderscoremonospace"
       , "FF40gravemonospace"
       , "FF41amonospace"
       , "FF42bmonospace"
       , "FF43cmonospace"
       , "FF44dmonospace"
       , "FF45emonospace"
       , "FF46fmonospace"
       , "FF47gmonospace"
       , "FF48hmonospace"
       , "FF49imonospace"
       , "FF4Ajmonospace"
       , "FF4Bkmonospace"
       , "FF4Clmonospace"
       , "FF4Dmmonospace"
       , "FF4Enmonospace"
       , "FF4Fomonospace"
       , "FF50pmonospace"
       , "FF51qmonospace"
       , "FF52rmonospace"
       , "FF53smonospace"
       , "FF54tmonospace"
       , "FF55umonospace"
       , "FF56vmonospace"
       , "FF57wmonospace"
       , "FF58xmonospace"
       , "FF59ymonospace"
       , "FF5Azmonospace"
       , "FF5Bbraceleftmonospace"
       , "FF5Cbarmonospace"
       , "FF5Dbracerightmonospace"
       , "FF5Easciitildemonospace"
       , "FF61periodhalfwidth"
       , "FF62cornerbracketlefthalfwidth"
       , "FF63cornerbracketrighthalfwidth"
       , "FF64ideographiccommaleft"
       , "FF65middledotkatakanahalfwidth"
       , "FF66wokatakanahalfwidth"
       , "FF67asmallkatakanahalfwidth"
       , "FF68ismallkatakanahalfwidth"
       , "FF69usmallkatakanahalfwidth"
       , "FF6Aesmallkatakanahalfwidth"
       , "FF6Bosmallkatakanahalfwidth"
       , "FF6Cyasmallkatakanahalfwidth"
       , "FF6Dyusmallkatakanahalfwidth"
       , "FF6Eyosmallkatakanahalfwidth"
       , "FF6Ftusmallkatakanahalfwidth"
       , "FF70katahiraprolongmarkhalfwidth"
       , "FF71akatakanahalfwidth"
       , "FF72ikatakanahalfwidth"
       , "FF73ukatakanahalfwidth"
       , "FF74ekatakanahalfwidth"
       , "FF75okatakanahalfwidth"
       , "FF76kakatakanahalfwidth"
       , "FF77kikatakanahalfwidth"
       , "FF78kukatakanahalfwidth"
       , "FF79kekatakanahalfwidth"
       , "FF7Akokatakanahalfwidth"
       , "FF7Bsakatakanahalfwidth"
       , "FF7Csikatakanahalfwidth"
       , "FF7Dsukatakanahalfwidth"
       , "FF7Esekatakanahalfwidth"
       , "FF7Fsokatakanahalfwidth"
       , "FF80takatakanahalfwidth"
       , "FF81tikatakanahalfwidth"
       , "FF82tukatakanahalfwidth"
       , "FF83tekatakanahalfwidth"
       , "FF84tokatakanahalfwidth"
       , "FF85nakatakanahalfwidth"
       , "FF86nikatakanahalfwidth"
       , "FF87nukatakanahalfwidth"
       , "FF88nekatakanahalfwidth"
       , "FF89nokatakanahalfwidth"
       , "FF8Ahakatakanahalfwidth"
       , "FF8Bhikatakanahalfwidth"
       , "FF8Chukatakanahalfwidth"
       , "FF8Dhekatakanahalfwidth"
       , "FF8Ehokatakanahalfwidth"
       , "FF8Fmakatakanahalfwidth"
       , "FF90mikatakanahalfwidth"
       , "FF91mukatakanahalfwidth"
       , "FF92mekatakanahalfwidth"
       , "FF93mokatakanahalfwidth"
       , "FF94yakatakanahalfwidth"
       , "FF95yukatakanahalfwidth"
       , "FF96yokatakanahalfwidth"
       , "FF97rakatakanahalfwidth"
       , "FF98rikatakanahalfwidth"
       , "FF99rukatakanahalfwidth"
       , "FF9Arekatakanahalfwidth"
       , "FF9Brokatakanahalfwidth"
       , "FF9Cwakatakanahalfwidth"
       , "FF9Dnkatakanahalfwidth"
       , "FF9Evoicedmarkkanahalfwidth"
       , "FF9Fsemivoicedmarkkanahalfwidth"
       , "FFE0centmonospace"
       , "FFE1sterlingmonospace"
       , "FFE3macronmonospace"
       , "FFE5yenmonospace"
       , "FFE6wonmonospace"};
    }
}
