/*
 * Turns an ordered list of typed name parts, usually loaded from JSON, into a file name string.
 * Configure parses the structure, maps each entry's Id string to a concrete element class, and
 * replaces the contents of FilenameElements. Generate then walks that list in order and appends,
 * for each element, text taken from the caller's FilenameValues, from the element's own settings,
 * from the clock, or from the shared CSV helper. CSV elements call that helper in list order, so
 * their order in the structure decides the order of those calls. Replace elements rewrite whatever
 * text has been built so far, and the static JSON strings are ready-made structures for Configure.
 */
using System.Text;
using Newtonsoft.Json;
using Evdanor.Helper.Interfaces;
using Evdanor.Helper.Models;
using Evdanor.Logging.Interfaces;
using Evdanor.Models.Common.User;
using static Evdanor.Models.Models.Workflow.WorkflowTypes;

namespace Evdanor.Helper.Helpers
{
    /// <summary>
    /// The logger is used with null-conditional calls in this class and is also handed to the CSV
    /// helper created below.
    /// </summary>
    public class FilenameGenerator(ILogger log)
    {
        #region Public Properties

        /// <summary>
        /// The order of this list is the order in which parts appear in the name. Only Configure
        /// replaces its contents, but callers can still read and change the list itself.
        /// </summary>
        public List<FilenameElement> FilenameElements { get; private set; } = [];

        /// <summary>
        /// One CSV helper per generator, shared by every Generate call. CsvFileName, InputCsv,
        /// CsvColumn and InputSelectCsv elements all work against this same instance.
        /// </summary>
        public readonly IFilenameGeneratorCsv FileNameGeneratorCsv = new FilenameGeneratorCsv(log);

        #endregion

        #region Public Methods

        /// <summary>
        /// Newtonsoft throws on malformed JSON. A JSON null yields no object, and the current
        /// elements are then left unchanged.
        /// </summary>
        public void Configure(string structure)
        {
            var fs = JsonConvert.DeserializeObject<FilenameStructure>(structure);
            if (fs == null) return;

            // A structure whose FilenameElement list is null reaches the list overload, which
            // returns without touching the current elements.
            Configure(fs.FilenameElement);
        }

        public void Configure(FilenameStructure? filenameStructure)
        {
            if (filenameStructure == null) return;

            Configure(filenameStructure.FilenameElement);
        }

        /// <summary>
        /// A null list is ignored and the old elements are kept. Any other list first clears the
        /// current elements. If an entry has an unknown Id, the exception is thrown after the
        /// clear, so the list holds only the entries converted before that one.
        /// </summary>
        public void Configure(List<FilenameElement>? filenameElements)
        {
            if (filenameElements == null) return;

            FilenameElements.Clear();
            foreach (var filenameElement in filenameElements)
            {
                // Ids are compared as exact, case-sensitive strings against the enum member names.
                // For example, "WorkflowId" matches, while "workflowid" falls to the default
                // branch and throws.
                switch (filenameElement.Id)
                {
                    case nameof(ElementType.WorkflowId):
                        FilenameElements.Add(new WorkflowIdElement()
                        {
                            Value = filenameElement.Value,
                            Value2 = filenameElement.Value2
                        });
                        break;
                    case nameof(ElementType.WorkflowName):
                        FilenameElements.Add(new WorkflowNameElement()
                        {
                            Value = filenameElement.Value,
                            Value2 = filenameElement.Value2
                        });
                        break;
                    case nameof(ElementType.Glue):
                        FilenameElements.Add(new GlueElement()
                        {
                            Value = filenameElement.Value,
                            Value2 = filenameElement.Value2
                        });
                        break;
                    case nameof(ElementType.PageNumber):
                        FilenameElements.Add(new PageNumberElement()
                        {
                            Value = filenameElement.Value,
                            Value2 = filenameElement.Value2
                        });
                        break;
                    case nameof(ElementType.FileNumber):
                        FilenameElements.Add(new FileNumberElement()
                        {
                            Value = filenameElement.Value,
                            Value2 = filenameElement.Value2
                        });
                        break;
                    case nameof(ElementType.UserShorthand):
                        FilenameElements.Add(new UserShorthandElement()
                        {
                            Value = filenameElement.Value,
                            Value2 = filenameElement.Value2
                        });
                        break;
                    case nameof(ElementType.Username):
                        FilenameElements.Add(new UsernameElement()
                        {
                            Value = filenameElement.Value,
                            Value2 = filenameElement.Value2
                        });
                        break;
                    case nameof(ElementType.ExtensionDot):
                        FilenameElements.Add(new ExtensionDotElement()
                        {
                            Value = filenameElement.Value,
                            Value2 = filenameElement.Value2
                        });
                        break;
                    case nameof(ElementType.Extension):
                        FilenameElements.Add(new ExtensionElement()
                        {
                            Value = filenameElement.Value,
                            Value2 = filenameElement.Value2
                        });
                        break;
                    case nameof(ElementType.Date):
                        FilenameElements.Add(new DateElement()
                        {
                            Value = filenameElement.Value,
                            Value2 = filenameElement.Value2
                        });
                        break;
                    case nameof(ElementType.PaddingChar):
                        FilenameElements.Add(new PaddingCharElement()
                        {
                            Value = filenameElement.Value,
                            Value2 = filenameElement.Value2
                        });
                        break;
                    case nameof(ElementType.DocumentTag):
                        FilenameElements.Add(new DocumentTagElement()
                        {
                            Value = filenameElement.Value,
                            Value2 = filenameElement.Value2
                        });
                        break;
                    case nameof(ElementType.ClientNumber):
                        FilenameElements.Add(new ClientNumberElement()
                        {
                            Value = filenameElement.Value,
                            Value2 = filenameElement.Value2
                        });
                        break;
                    case nameof(ElementType.Text):
                        FilenameElements.Add(new TextElement()
                        {
                            Value = filenameElement.Value,
                            Value2 = filenameElement.Value2
                        });
                        break;
                    case nameof(ElementType.Input):
                        FilenameElements.Add(new InputElement()
                        {
                            Value = filenameElement.Value,
                            Value2 = filenameElement.Value2
                        });
                        break;
                    case nameof(ElementType.InputNumber):
                        FilenameElements.Add(new InputNumberElement()
                        {
                            Value = filenameElement.Value,
                            Value2 = filenameElement.Value2
                        });
                        break;
                    case nameof(ElementType.ActivationKey):
                        FilenameElements.Add(new ActivationKeyElement()
                        {
                            Value = filenameElement.Value,
                            Value2 = filenameElement.Value2
                        });
                        break;
                    case nameof(ElementType.CsvFileName):
                        FilenameElements.Add(new CsvFileNameElement()
                        {
                            Value = filenameElement.Value,
                            Value2 = filenameElement.Value2
                        });
                        break;
                    case nameof(ElementType.InputCsv):
                        FilenameElements.Add(new InputCsvElement()
                        {
                            Value = filenameElement.Value,
                            Value2 = filenameElement.Value2
                        });
                        break;
                    case nameof(ElementType.InputCsvOptional):
                        FilenameElements.Add(new InputCsvOptionalElement()
                        {
                            Value = filenameElement.Value,
                            Value2 = filenameElement.Value2
                        });
                        break;
                    case nameof(ElementType.InputCsvSeparator):
                        FilenameElements.Add(new InputCsvSeparatorElement()
                        {
                            Value = filenameElement.Value,
                            Value2 = filenameElement.Value2
                        });
                        break;
                    case nameof(ElementType.InputCsvDisplayColumn):
                        FilenameElements.Add(new InputCsvDisplayColumnElement()
                        {
                            Value = filenameElement.Value,
                            Value2 = filenameElement.Value2
                        });
                        break;
                    case nameof(ElementType.InputCsvHintColumn):
                        FilenameElements.Add(new InputCsvHintColumnElement()
                        {
                            Value = filenameElement.Value,
                            Value2 = filenameElement.Value2
                        });
                        break;
                    // Only Value is carried over for a CSV column element. Any Value2 in the JSON
                    // is dropped here.
                    case nameof(ElementType.CsvColumn):
                        FilenameElements.Add(new CsvColumnElement()
                        {
                            Value = filenameElement.Value
                        });
                        break;
                    case nameof(ElementType.Replace):
                        FilenameElements.Add(new ReplaceElement()
                        {
                            Value = filenameElement.Value,
                            Value2 = filenameElement.Value2
                        });
                        break;
                    case nameof(ElementType.InputSelect):
                        FilenameElements.Add(new InputSelectElement()
                        {
                            Value = filenameElement.Value,
                            Value2 = filenameElement.Value2
                        });
                        break;
                    case nameof(ElementType.InputSelectCsv):
                        FilenameElements.Add(new InputSelectCsvElement()
                        {
                            Value = filenameElement.Value,
                            Value2 = filenameElement.Value2
                        });
                        break;
                    // An entry whose Id is missing or matches no member name is logged, if a
                    // logger exists, and then stops configuration with an exception.
                    default:
                        var message =
                            $"Unknown element '{filenameElement}' in structure found.";
                        log?.Error(message);
                        throw new ArgumentOutOfRangeException(message);
                }
            }
        }

        /// <summary>
        /// The structure is serialized as given, without reading FilenameElements. Passing
        /// formatJson as true gives indented JSON; otherwise the JSON is compact on one line.
        /// </summary>
        public string GenerateJsonStructure(FilenameStructure filenameStructure, bool formatJson = false)
        {
            var formatting = Formatting.None;
            if (formatJson)
                formatting = Formatting.Indented;
            var finalStructure = JsonConvert.SerializeObject(filenameStructure, formatting);

            return finalStructure;
        }

        /// <summary>
        /// A non-empty folder wins, and the cache folder is not consulted at all. An empty string
        /// counts the same as null. Only the cache path uses subFolder. As with any Path.Combine
        /// call, a rooted fileName is returned as it is.
        /// </summary>
        public static string AttachFolder(string fileName, ICacheFolder cacheFolder, string? subFolder = null,
            string? folder = null)
        {
            if (!string.IsNullOrEmpty(folder))
                return Path.Combine(folder, fileName);
            return Path.Combine(cacheFolder.GetCacheFolderForDocuments(subFolder), fileName);
        }

        /// <summary>
        /// The convenience overload always passes an empty activation key, so ActivationKey
        /// elements fall back to their configured Value.
        /// </summary>
        public string Generate(User user, int workflowId, string workflowName, long fileNumber, string extension,
            int? pageNumber = null, string? documentTag = null, string? clientNumber = null,
            string? text = null)
        {
            var fileNameValues = new FilenameValues
            {
                ActivationKey = "",
                ClientNumber = clientNumber,
                DocumentTag = documentTag,
                Extension = extension,
                FileNumber = fileNumber,
                PageNumber = pageNumber,
                Text = text,
                User = user,
                WorkflowId = workflowId,
                WorkflowName = workflowName,
            };

            return Generate(fileNameValues);
        }

        /// <summary>
        /// The result is exactly the concatenation of the elements in list order, with no
        /// separators or sanitizing added beyond what the elements produce. Replace elements edit
        /// the text built up to their position.
        /// </summary>
        public string Generate(FilenameValues fileNameValues)
        {
            var fileName = new StringBuilder();
            // The padding char is looked up before the loop, so a PaddingChar element works even
            // when it is last in the list, as in every preset. Only the first one found counts,
            // and only its first character is used. A missing or empty value becomes '0'. For
            // example, Value "#x" pads with '#'.
            var paddingChar = FilenameElements.FirstOrDefault(pe => pe.Type == ElementType.PaddingChar)?.Value;
            if (string.IsNullOrEmpty(paddingChar)) paddingChar = "0";

            foreach (var element in FilenameElements)
                switch (element)
                {
                    // An empty Value gives the built-in local-time pattern. Otherwise Value is a
                    // composite format string with the current time as {0}, as in the SAP presets.
                    // A malformed format string makes string.Format throw FormatException. Each
                    // Date element reads the clock separately.
                    case DateElement dateElement:
                    {
                        var now = DateTime.Now;
                        var value = string.IsNullOrEmpty(dateElement.Value)
                            ? $"{now:yyyy-MM-dd_HH-mm-ss}"
                            : string.Format(dateElement.Value, now);
                        fileName.Append(value);
                        break;
                    }

                    // A configured Value is a fixed tag that overrides the caller's tag. A null
                    // caller tag appends nothing.
                    case DocumentTagElement documentTagElement:
                    {
                        fileName.Append(string.IsNullOrEmpty(documentTagElement.Value)
                            ? fileNameValues.DocumentTag
                            : documentTagElement.Value);
                        break;
                    }

                    // An empty Value means a plain dot. A configured Value can replace the dot
                    // with another separator.
                    case ExtensionDotElement extensionDotElement:
                    {
                        fileName.Append(string.IsNullOrEmpty(extensionDotElement.Value)
                            ? "."
                            : extensionDotElement.Value);
                        break;
                    }

                    // Whichever source is used, the extension is lowercased, so "PDF" becomes
                    // "pdf". A configured Value overrides the caller's extension.
                    case ExtensionElement extensionElement:
                    {
                        fileName.Append(string.IsNullOrEmpty(extensionElement.Value)
                            ? fileNameValues.Extension.ToLower()
                            : extensionElement.Value.ToLower());
                        break;
                    }

                    // PadLeft only widens and never truncates. For example, FileNumber 42 with
                    // PaddingLength 5 and '0' gives "00042", while 1234567 stays seven digits.
                    case FileNumberElement fileNumberElement:
                    {
                        fileName.Append(fileNameValues.FileNumber.ToString().PadLeft(fileNumberElement.PaddingLength,
                            paddingChar[0]));
                        break;
                    }

                    case GlueElement glueElement:
                    {
                        fileName.Append(glueElement.Value);
                        break;
                    }

                    // Without a page number, `continue` skips the element entirely but keeps
                    // neighbouring Glue. So the single-pages preset then yields a doubled
                    // underscore between the file number and the shorthand.
                    case PageNumberElement pageNumberElement:
                    {
                        if (!fileNameValues.PageNumber.HasValue) continue;

                        fileName.Append(fileNameValues.PageNumber.ToString().PadLeft(pageNumberElement.PaddingLength,
                            paddingChar[0]));
                        break;
                    }

                    // A configured Value is a fixed shorthand that overrides the user's own
                    // shorthand.
                    case UserShorthandElement userShorthandElement:
                    {
                        fileName.Append(string.IsNullOrEmpty(userShorthandElement.Value)
                            ? fileNameValues.User.ShortHand
                            : userShorthandElement.Value);
                        break;
                    }

                    // Spaces become underscores for both sources. For example, "first last"
                    // becomes "first_last".
                    case UsernameElement usernameElement:
                    {
                        fileName.Append(string.IsNullOrEmpty(usernameElement.Value)
                            ? fileNameValues.User.Username.Replace(' ', '_')
                            : usernameElement.Value.Replace(' ', '_'));
                        break;
                    }

                    // Same padding rule as FileNumber. For example, workflow 7 with PaddingLength
                    // 5 gives "00007".
                    case WorkflowIdElement workflowIdElement:
                    {
                        fileName.Append(fileNameValues.WorkflowId.ToString().PadLeft(workflowIdElement.PaddingLength,
                            paddingChar[0]));
                        break;
                    }

                    // The workflow name is appended as it is, with no padding and no space
                    // replacement.
                    case WorkflowNameElement:
                    {
                        fileName.Append(fileNameValues.WorkflowName);
                        break;
                    }

                    // Here the caller's value wins and the configured Value is only the fallback,
                    // which is the opposite of DocumentTag and UserShorthand.
                    case ClientNumberElement clientNumberElement:
                    {
                        fileName.Append(string.IsNullOrEmpty(fileNameValues.ClientNumber)
                            ? clientNumberElement.Value
                            : fileNameValues.ClientNumber);
                        break;
                    }

                    // Text, Input and InputNumber all read the same fileNameValues.Text. Two such
                    // elements in one structure therefore repeat the same caller text, and each
                    // falls back to its own Value only when that text is empty.
                    case TextElement textElement:
                    {
                        fileName.Append(string.IsNullOrEmpty(fileNameValues.Text)
                            ? textElement.Value
                            : fileNameValues.Text);
                        break;
                    }

                    case InputElement inputElement:
                    {
                        fileName.Append(string.IsNullOrEmpty(fileNameValues.Text)
                            ? inputElement.Value
                            : fileNameValues.Text);
                        break;
                    }
                    case InputNumberElement inputNumberElement:
                    {
                        fileName.Append(string.IsNullOrEmpty(fileNameValues.Text)
                            ? inputNumberElement.Value
                            : fileNameValues.Text);
                        break;
                    }

                    // The caller's key wins. An empty key, which is always the case through the
                    // convenience overload, uses the configured Value.
                    case ActivationKeyElement activationKeyElement:
                    {
                        fileName.Append(!string.IsNullOrEmpty(fileNameValues.ActivationKey)
                            ? fileNameValues.ActivationKey
                            : activationKeyElement.Value);
                        break;
                    }

                    // This element has already been consumed before the loop, so it adds nothing
                    // here.
                    case PaddingCharElement:
                        break;

                    // Loads the CSV named by Value into the shared helper and appends nothing
                    // itself. It must sit before the CSV elements that read from the helper for
                    // the calls to happen in that order.
                    case CsvFileNameElement csvFileNameElement:
                    {
                        FileNameGeneratorCsv.InitCsvFile(csvFileNameElement.Value);
                        break;
                    }
                    // Appends nothing; it only chooses a record in the shared helper. A record
                    // index set from outside takes precedence. Otherwise the record is chosen from
                    // the configured Value together with the user's selected value.
                    case InputCsvElement inputCsvElement:
                    {
                        if (inputCsvElement.UserSelectedCsvRecordIndex.HasValue)
                        {
                            FileNameGeneratorCsv.SetSelectedRecord(inputCsvElement.UserSelectedCsvRecordIndex.Value);
                            break;
                        }
                        FileNameGeneratorCsv.SetSelectedRecord(inputCsvElement.Value,
                            inputCsvElement.UserSelectedValue);
                        break;
                    }
                    // These elements carry settings only and add no text to the name.
                    case InputCsvOptionalElement:
                    case InputCsvSeparatorElement:
                    case InputCsvDisplayColumnElement:
                    case InputCsvHintColumnElement:
                        break;

                    // Value is passed to the helper to read a column from the record selected
                    // earlier. An empty Value falls back to the caller's Text.
                    case CsvColumnElement csvColumnElement:
                    {
                        fileName.Append(!string.IsNullOrEmpty(csvColumnElement.Value)
                            ? FileNameGeneratorCsv.GetColumnValue(csvColumnElement.Value)
                            : fileNameValues.Text);
                        break;
                    }
                        
                    // This affects only text appended before this element; later elements are not
                    // rewritten. For example, "00001 00042" with Value " " and Value2 "_" becomes
                    // "00001_00042". As with StringBuilder.Replace, a null or empty Value throws,
                    // and a null Value2 removes the matches.
                    case ReplaceElement replaceElement:
                    {
                        fileName.Replace(replaceElement.Value, replaceElement.Value2);
                        break;
                    }
                    // The user's choice wins. Otherwise the first non-empty entry of the option
                    // list is used. The list is split on the first character of Value2, or on ';'
                    // when Value2 is empty. For example, "A;B;C" gives "A", and "x|y" with Value2
                    // "|" gives "x".
                    case InputSelectElement inputSelectElement:
                    {
                        var entry = inputSelectElement.UserSelectedValue;
                        if (string.IsNullOrEmpty(entry) && !string.IsNullOrEmpty(inputSelectElement.Value))
                        {
                            var delimiter = ';';
                            if (!string.IsNullOrEmpty(inputSelectElement.Value2))
                                delimiter = inputSelectElement.Value2[0];
                            var split = inputSelectElement.Value.Split(delimiter,
                                StringSplitOptions.RemoveEmptyEntries);
                            if (split.Length > 0)
                                entry = split[0];
                        }

                        // When there is no selection and no usable option, the element's Type name
                        // is written instead, so that part of the name is never empty.
                        if (string.IsNullOrEmpty(entry))
                            entry = inputSelectElement.Type.ToString();
                        fileName.Append(entry);
                        
                        break;
                    }
                    
                    // The user's selection wins. Otherwise the column index is the text before the
                    // first comma of Value, for example "2,Name" gives 2. A Value without a comma,
                    // or a non-numeric prefix, leaves TryParse at 0, so column 0 is read. An empty
                    // Value uses the caller's Text instead.
                    case InputSelectCsvElement inputSelectCsvElement:
                    {
                        if (!string.IsNullOrEmpty(inputSelectCsvElement.UserSelectedValue))
                        {
                            fileName.Append(inputSelectCsvElement.UserSelectedValue);
                        }
                        else
                        {
                            var stringColumnIndex = "";
                            if (!string.IsNullOrEmpty(inputSelectCsvElement.Value) &&
                                inputSelectCsvElement.Value.Contains(','))
                                stringColumnIndex = inputSelectCsvElement.Value.Split(',')[0];

                            int.TryParse(stringColumnIndex, out int columnIndex);
                            fileName.Append(!string.IsNullOrEmpty(inputSelectCsvElement.Value)
                                ? FileNameGeneratorCsv.GetColumnIndexValue(columnIndex)
                                : fileNameValues.Text);
                        }
                            
                        break;
                    }
                    // Reached only by an element whose runtime type matches none of the cases
                    // above, for example one added to FilenameElements directly instead of through
                    // Configure.
                    default:
                    {
                        var message = $"FileName Element '{element}' not found.";
                        log?.Error(message);
                        throw new ArgumentOutOfRangeException(message);
                    }
                }

            return fileName.ToString();
        }

        /// <summary>
        /// Returns the extension without a dot, for use with a separate ExtensionDot element. Tiff
        /// maps to the three-letter "tif". Any other output type throws.
        /// </summary>
        public static string GetExtension(OutputType workflowOutputType)
        {
            return workflowOutputType switch
            {
                OutputType.Pdf => "pdf",
                OutputType.Tiff => "tif",
                _ => throw new ArgumentOutOfRangeException()
            };
        }

        #endregion

        #region Public Static Fields

        /// <summary>
        /// These presets are public static and not readonly, so any code can reassign them. For
        /// workflow 7, file 42, shorthand "ab" and extension "PDF", with a PaddingLength of 5, this
        /// one gives "00007_00042_ab.pdf".
        /// </summary>
        public static string DefaultStructure = @"{
                                ""FilenameElement"": [
		                            { ""Id"" : ""WorkflowId"", ""Value"" : ""5"" },
		                            { ""Id"" : ""Glue"", ""Value"" : ""_"" },
		                            { ""Id"" : ""FileNumber"", ""Value"" : ""5"" },
		                            { ""Id"" : ""Glue"", ""Value"" : ""_"" },
		                            { ""Id"" : ""UserShorthand"", ""Value"" : """" },
		                            { ""Id"" : ""ExtensionDot"", ""Value"" : ""."" },
		                            { ""Id"" : ""Extension"", ""Value"" : """" },
	                                { ""Id"" : ""PaddingChar"", ""Value"" : ""0"" }
	                            ]
                            }";

        /// <summary>
        /// Same as the default but with a page number before the shorthand. When no page number is
        /// passed, the surrounding Glue entries leave "__" in the name.
        /// </summary>
        public static string DefaultStructureSinglePages = @"{
                                ""FilenameElement"": [
		                            { ""Id"" : ""WorkflowId"", ""Value"" : ""5"" },
		                            { ""Id"" : ""Glue"", ""Value"" : ""_"" },
		                            { ""Id"" : ""FileNumber"", ""Value"" : ""5"" },
		                            { ""Id"" : ""Glue"", ""Value"" : ""_"" },
		                            { ""Id"" : ""PageNumber"", ""Value"" : ""5"" },
		                            { ""Id"" : ""Glue"", ""Value"" : ""_"" },
		                            { ""Id"" : ""UserShorthand"", ""Value"" : """" },
		                            { ""Id"" : ""ExtensionDot"", ""Value"" : ""."" },
		                            { ""Id"" : ""Extension"", ""Value"" : """" },
	                                { ""Id"" : ""PaddingChar"", ""Value"" : ""0"" }
	                            ]
                            }";

        /// <summary>
        /// Starts with a Date whose Value is a composite format, then user shorthand, the caller's
        /// document tag, workflow id and file number, joined by underscores.
        /// </summary>
        public static string DefaultStructureSAPShortHand = @"{
                                ""FilenameElement"": [

	                                { ""Id"" : ""Date"", ""Value"" : ""{0:yyyy_MM_dd_HH_mm_ss}"" },
	                                { ""Id"" : ""Glue"", ""Value"" : ""_"" },
		                            { ""Id"" : ""UserShorthand"", ""Value"" : """" },
                                    { ""Id"" : ""Glue"", ""Value"" : ""_"" },
		                            { ""Id"" : ""DocumentTag"", ""Value"" : """" },
                                    { ""Id"" : ""Glue"", ""Value"" : ""_"" },
                                    { ""Id"" : ""WorkflowId"", ""Value"" : ""5"" },
		                            { ""Id"" : ""Glue"", ""Value"" : ""_"" },
		                            { ""Id"" : ""FileNumber"", ""Value"" : ""5"" },
		                            { ""Id"" : ""ExtensionDot"", ""Value"" : ""."" },
		                            { ""Id"" : ""Extension"", ""Value"" : """" },
	                                { ""Id"" : ""PaddingChar"", ""Value"" : ""0"" }
	                            ]
                            }";

        /// <summary>
        /// Same layout as the shorthand variant, but with the user name, where spaces become
        /// underscores.
        /// </summary>
        public static string DefaultStructureSAP = @"{
                                ""FilenameElement"": [

	                                { ""Id"" : ""Date"", ""Value"" : ""{0:yyyy_MM_dd_HH_mm_ss}"" },
	                                { ""Id"" : ""Glue"", ""Value"" : ""_"" },
		                            { ""Id"" : ""Username"", ""Value"" : """" },
                                    { ""Id"" : ""Glue"", ""Value"" : ""_"" },
		                            { ""Id"" : ""DocumentTag"", ""Value"" : """" },
                                    { ""Id"" : ""Glue"", ""Value"" : ""_"" },
                                    { ""Id"" : ""WorkflowId"", ""Value"" : ""5"" },
		                            { ""Id"" : ""Glue"", ""Value"" : ""_"" },
		                            { ""Id"" : ""FileNumber"", ""Value"" : ""5"" },
		                            { ""Id"" : ""ExtensionDot"", ""Value"" : ""."" },
		                            { ""Id"" : ""Extension"", ""Value"" : """" },
	                                { ""Id"" : ""PaddingChar"", ""Value"" : ""0"" }
	                            ]
                            }";

        /// <summary>
        /// ClientNumber appends its Value directly, so here "5" is the fallback text used when no
        /// client number is given, not a padding length. Likewise, "CustomText" appears only when
        /// the caller's Text is empty.
        /// </summary>
        public static string CustomStructureClientNumberText = @"{
                                ""FilenameElement"": [
		                            { ""Id"" : ""WorkflowId"", ""Value"" : ""5"" },
		                            { ""Id"" : ""Glue"", ""Value"" : ""_"" },
                                    { ""Id"" : ""ClientNumber"", ""Value"" : ""5"" },
                                    { ""Id"" : ""Glue"", ""Value"" : ""_"" },
		                            { ""Id"" : ""FileNumber"", ""Value"" : ""5"" },
		                            { ""Id"" : ""Glue"", ""Value"" : ""_"" },
		                            { ""Id"" : ""UserShorthand"", ""Value"" : """" },
		                            { ""Id"" : ""Glue"", ""Value"" : ""_"" },
		                            { ""Id"" : ""Text"", ""Value"" : ""CustomText"" },
		                            { ""Id"" : ""ExtensionDot"", ""Value"" : ""."" },
		                            { ""Id"" : ""Extension"", ""Value"" : """" },
	                                { ""Id"" : ""PaddingChar"", ""Value"" : ""0"" }
	                            ]
                            }";

        /// <summary>
        /// The name is just the caller's Text, or "DefaultText" when the text is empty, followed by
        /// the lowercased extension.
        /// </summary>
        public static string CustomStructureFileNameInput = @"{
                                ""FilenameElement"": [
		                            { ""Id"" : ""Input"", ""Value"" : ""DefaultText"" },
		                            { ""Id"" : ""ExtensionDot"", ""Value"" : ""."" },
		                            { ""Id"" : ""Extension"", ""Value"" : """" },
	                                { ""Id"" : ""PaddingChar"", ""Value"" : ""0"" }
	                            ]
                            }";

        /// <summary>
        /// Through the convenience overload the activation key is always empty, so the name starts
        /// with "DefaultText". PageNumber directly precedes the dot, so a missing page number
        /// leaves a trailing underscore before the extension.
        /// </summary>
        public static string CustomStructureKiFileName = @"{
                                ""FilenameElement"": [
		                            { ""Id"" : ""ActivationKey"", ""Value"" : ""DefaultText"" },
		                            { ""Id"" : ""Glue"", ""Value"" : ""_"" },
                                    { ""Id"" : ""WorkflowId"", ""Value"" : ""5"" },
		                            { ""Id"" : ""Glue"", ""Value"" : ""_"" },
		                            { ""Id"" : ""FileNumber"", ""Value"" : ""5"" },
		                            { ""Id"" : ""Glue"", ""Value"" : ""_"" },
		                            { ""Id"" : ""PageNumber"", ""Value"" : ""5"" },
		                            { ""Id"" : ""ExtensionDot"", ""Value"" : ""."" },
		                            { ""Id"" : ""Extension"", ""Value"" : """" },
	                                { ""Id"" : ""PaddingChar"", ""Value"" : ""0"" }
	                            ]
                            }";

        /// <summary>
        /// Configure matches JSON Ids against these member names via nameof. Renaming a member
        /// therefore changes which Id strings are accepted, and stored structures that use the old
        /// name start to throw.
        /// </summary>
        public enum ElementType
        {
            WorkflowId,
            WorkflowName,
            Glue,
            FileNumber,
            PageNumber,
            UserShorthand,
            Username,
            ExtensionDot,
            Extension,
            Date,
            PaddingChar,
            DocumentTag,
            ClientNumber,
            Text,
            Input,
            InputNumber,
            ActivationKey,
            CsvFileName,
            InputCsv,
            InputCsvOptional,
            InputCsvSeparator,
            InputCsvDisplayColumn,
            InputSelect,
            InputSelectCsv,
            CsvColumn,
            Replace,
            InputCsvHintColumn
        }
        #endregion
    }
}
