using System.Collections.Generic;

namespace Evdanor.IndexCreator.Models;

/// <summary>
/// One register of the TOC editor: its display name and its text blocks in order.
/// </summary>
public class TocEditorRegister
{
    public string Name { get; }

    public List<TocEditorRegisterListItem> ListItems { get; } = new List<TocEditorRegisterListItem>();

    public TocEditorRegister(string name)
    {
        Name = name;
    }
}
