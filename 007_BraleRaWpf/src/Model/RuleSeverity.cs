/*
 * Severity of a rule result; None is zero, so it is the default value.
 */
namespace BraleRa.Wpf.Model
{
    public enum RuleSeverity
    {
        None,
        Error,
        Warning,
        Information
    }
}
