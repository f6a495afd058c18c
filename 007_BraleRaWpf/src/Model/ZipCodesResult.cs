/*
 * A string-keyed dictionary of untyped values, adding no members of its own.
 */
using System.Collections.Generic;

namespace BraleRa.Wpf.Model
{
    public class ZipCodesResult: Dictionary<string, object>
    {
    }
}
