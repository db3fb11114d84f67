/*
 * Six PDF viewer flags that can be turned into, and set from, a list of ViewerPreference items.
 * GetPdfViewPreferences maps each flag to its PdfViewerPreferenceConfig value with a German
 * display name. SetPdfViewPreferences writes IsEnabled values back by that same key. Getting the
 * list, changing IsEnabled and passing it back round-trips the flags.
 */
using System;
using System.Collections.Generic;
using Evdanor.Models.Enums;

namespace Evdanor.Models.Models.Settings.Evdanor;

public class PdfViewerPreferences
{
    public bool CenterWindow { get; set; }
    public bool DisplayDocTitle { get; set; }
    public bool FitWindow { get; set; }
    public bool HideMenuBar { get; set; }
    public bool HideToolbar { get; set; }
    public bool HideWindowUi { get; set; }

    /// <summary>
    /// All six flags start false, the same as the bool defaults.
    /// </summary>
    public PdfViewerPreferences()
    {
        CenterWindow = false;
        DisplayDocTitle = false;
        FitWindow = false;
        HideMenuBar = false;
        HideToolbar = false;
        HideWindowUi = false;
    }

    public List<ViewerPreference> GetPdfViewPreferences()
    {
        // A new list is built on every call in a fixed order: center, title, fit, menu bar,
        // toolbar, window UI. Changing items in it does not touch the flags until the list is
        // passed to SetPdfViewPreferences.
        return
        [
            new ViewerPreference
            {
                Preference = PdfViewerPreferenceConfig.PdfViewerPreferenceCenterWindow,
                IsEnabled = CenterWindow,
                Name = "Zentriert anzeigen"
            },
            new ViewerPreference
            {
                Preference = PdfViewerPreferenceConfig.PdfViewerPreferenceDisplayDocTitle,
                IsEnabled = DisplayDocTitle,
                Name = "Dokumenttitel anzeigen"
            },
            new ViewerPreference
            {
                Preference = PdfViewerPreferenceConfig.PdfViewerPreferenceFitWindow,
                IsEnabled = FitWindow,
                Name = "Seite einpassen"
            },
            new ViewerPreference
            {
                Preference = PdfViewerPreferenceConfig.PdfViewerPreferenceHideMenubar,
                IsEnabled = HideMenuBar,
                Name = "Menü ausblenden"
            },
            new ViewerPreference
            {
                Preference = PdfViewerPreferenceConfig.PdfViewerPreferenceHideToolbar,
                IsEnabled = HideToolbar,
                Name = "Symbolleiste ausblenden"
            },
            new ViewerPreference
            {
                Preference = PdfViewerPreferenceConfig.PdfViewerPreferenceHideWindowUi,
                IsEnabled = HideWindowUi,
                Name = "Steuerelemente ausblenden"
            },
        ];
    }

    public void SetPdfViewPreferences(List<ViewerPreference> viewerPreferences)
    {
        // Items are applied in list order. Flags not named in the list keep their values. For a
        // duplicate key the last entry wins, so [FitWindow true, FitWindow false] leaves FitWindow
        // false. A null list or item throws.
        foreach (var viewerPreference in viewerPreferences)
        {
            switch (viewerPreference.Preference)
            {
                case PdfViewerPreferenceConfig.PdfViewerPreferenceHideToolbar:
                    HideToolbar = viewerPreference.IsEnabled;
                    // continue moves to the next item. The switch needs a jump at the end of each
                    // case, and continue serves that here.
                    continue;
                case PdfViewerPreferenceConfig.PdfViewerPreferenceHideMenubar:
                    HideMenuBar = viewerPreference.IsEnabled;
                    continue;
                case PdfViewerPreferenceConfig.PdfViewerPreferenceHideWindowUi:
                    HideWindowUi = viewerPreference.IsEnabled;
                    continue;
                case PdfViewerPreferenceConfig.PdfViewerPreferenceFitWindow:
                    FitWindow = viewerPreference.IsEnabled;
                    continue;
                case PdfViewerPreferenceConfig.PdfViewerPreferenceCenterWindow:
                    CenterWindow = viewerPreference.IsEnabled;
                    continue;
                case PdfViewerPreferenceConfig.PdfViewerPreferenceDisplayDocTitle:
                    DisplayDocTitle = viewerPreference.IsEnabled;
                    continue;
                default:
                    // A Preference value outside the six handled cases throws. Flags set by
                    // earlier items in the list stay changed.
                    throw new ArgumentOutOfRangeException();
            }
        }
    }
    
    
}
