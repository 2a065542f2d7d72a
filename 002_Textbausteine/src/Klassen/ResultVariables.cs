/*
 * Data record a macro returns from Process, consumed by the input dialog and ProcessVariables.
 */
using System.Collections.Generic;
using Textbausteine.Klassen.MacroBasic;

namespace Textbausteine.Klassen
{
    public class ResultVariables
    {
        public string InitStringGuid;
        public GuidTypes GuidType;
        public string Result;
        public List<Argument> Arguments;

        public string VariableName;
    }
}
