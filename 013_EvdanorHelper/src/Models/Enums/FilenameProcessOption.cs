/*
 * File name processing options, Dos and Umlaute, numbered from 0.
 */
namespace Evdanor.Helper.Models.Enums
{
    public enum FilenameProcessOption
    {
        Dos,
        Umlaute
    }
}
