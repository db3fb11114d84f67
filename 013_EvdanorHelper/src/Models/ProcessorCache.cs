/*
 * Pairs a processor name with the Windows versions listed as compatible with it. ToString joins
 * those versions with commas for logging.
 */
using System.Collections.Generic;
using System.Linq;
using Evdanor.Helper.Models.Enums.Windows;

namespace Evdanor.Helper.Models;

internal class ProcessorCache
{
    public string ProcessorName { get; set; }
    public List<WindowsVersion> CompatibleWindowsVersions { get; set; }
    
    public ProcessorCache(string processorName, List<WindowsVersion> compatibleWindowsVersions)
    {
        this.ProcessorName = processorName;
        this.CompatibleWindowsVersions = compatibleWindowsVersions;
    }

    public override string ToString()
    {
        // string.Join calls ToString on each version. A null version list makes Join throw
        // ArgumentNullException.
        return $"ProcessorCache - " +
               $"ProcessorName: '{this.ProcessorName}', " +
               $"CompatibleWindowsVersions: '{string.Join(", ", this.CompatibleWindowsVersions)}'";
    }
}
