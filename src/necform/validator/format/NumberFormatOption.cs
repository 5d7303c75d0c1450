/*
 * Holds two integer separator settings for number formatting, each 0 until its setter is called.
 */
using landenex.ooxlib.compat;
using landenex.validator.format;

namespace necform.validator.format
{
    public class NumberFormatOption
    {
	    /// <summary>
	    /// Stored as int values, and nothing in this class checks their range.
	    /// </summary>
	    private int decimalSeparator;
	    private int thousandsSeparator;

	    public NumberFormatOption()
	    {
	    }

	    public int getDecimalSeparator() {
		    return decimalSeparator;
	    }

	    public void setDecimalSeparator(int decimalSeparator) {
		    this.decimalSeparator = decimalSeparator;
	    }

	    public int getThousandsSeparator() {
		    return thousandsSeparator;
	    }

	    public void setThousandsSeparator(int thousandsSeparator) {
		    this.thousandsSeparator = thousandsSeparator;
	    }
    }

}
