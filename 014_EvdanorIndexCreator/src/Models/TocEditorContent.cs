using System.Collections.Generic;

namespace Evdanor.IndexCreator.Models;

/// <summary>
/// The registers of the TOC editor, each with the text blocks it shows.
/// </summary>
public class TocEditorContent
{
    public List<TocEditorRegister> TocEditorRegisters { get; } = new List<TocEditorRegister>();
}
