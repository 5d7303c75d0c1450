using System.ComponentModel;
using System.Xml.Serialization;

namespace SVFCloud.Excel.TagEditor
{
    /// <summary>
    /// Generic converter that turns any IStringArray into the drop-down list of a property. T needs
    /// a public parameterless constructor because one instance is made per converter.
    /// </summary>
    public class StringListConverter<T> : StringConverter where T : IStringArray, new()
    {
        //
        //This class inherits from the StringConverter class.
        //It provides an array of string objects as standard values so they can be displayed nicely in a PropertyGrid.
        //It sets the PropertyGrid to use a drop-down list from which the user can select a string.
        //
        private T valueSource = new T();

        // overriding TypeConverter.GetStandardValuesSupported
        public override bool GetStandardValuesSupported(ITypeDescriptorContext context)
        {
            //Sets the 'standardvalues' flag used for determining whether to show a drop-down box in the value area of a PropertyGrid.
            return true;
        }

        /// <summary>
        /// GetStandardValues()で指定したリストにユーザ入力を許可する/しないかを受けとる。
        /// リストが空の場合は任意の文字列入力を許可し、値がある場合は列挙値指定のみとする。
        /// </summary>
        /// <param name="context"></param>
        /// <returns></returns>
        public override bool GetStandardValuesExclusive(ITypeDescriptorContext context)
        {
            // An empty list makes the drop-down only a suggestion and allows free text. A
            // non-empty list restricts input to the listed values.
            if(0 < valueSource.Values.Length)
                return true;
            
            return false;
        }

        // overriding TypeConverter.GetStandardValues
        public override StandardValuesCollection GetStandardValues(ITypeDescriptorContext context)
        {
            //Provides a list of standard string values to display in a drop-down box in a PropertyGrid.
            return new StandardValuesCollection(valueSource.Values);
        }
    }

    public class Names : IStringArray
    {
        /// <summary>
        /// Static and shared by every Names instance. Until SetValues is called the list is empty,
        /// so name fields accept any text.
        /// </summary>
        static private string[] v = new string[0];
        public string[] Values { get { return v; } }

        /// <summary>
        /// Replaces the shared list for every property using StringListConverter&lt;Names&gt;. The
        /// array is stored as given, not copied, and a null array would make the Values length
        /// check throw.
        /// </summary>
        public static void SetValues(string[] values)
        {
            v = values;
        }
    }

    public class ListNames : IStringArray
    {
        static private string[] v = { "List1", "List2", "List3", "List4", "List5", "List6", "List7", "List8", "List9" };
        public string[] Values { get { return v; } }
    }

    public class RecordNames : IStringArray
    {
        static private string[] v = { "Record1", "Record2", "Record3", "Record4", "Record5", "Record6", "Record7", "Record8", "Record9" };
        public string[] Values { get { return v; } }
    }
}
