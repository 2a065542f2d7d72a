/*
 * Defines a class with only an empty parameterless constructor and no state or behavior.
 */
using System.Xml.Serialization;

namespace Textbausteine.Klassen.DataProvider
{
    public class FileDataSevice
    {
        public FileDataSevice()
        {

        }
    }
}
