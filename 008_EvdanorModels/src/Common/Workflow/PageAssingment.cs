/*
 * A page range with a register type and client number, held in public fields.
 */
namespace Evdanor.Models.Common.Workflow;

public class PageAssingment
{
    public int FromPage;
    public int ToPage;
    public string RegisterType;
    public string ClientNumber;
}
