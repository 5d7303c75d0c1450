/*
 * Final state: every later input is ignored.
 */
namespace landenex.ooxlib.structures.wml.fieldcode.states
{
	public class Terminated : State
	{
		public Terminated(Tokenizer tokenizer) : base(tokenizer)
		{
		}

		public override void transit(State.CATEGORY category, char c)
		{
		}

		public string toString()
		{
			return "Terminated";
		}
	}
}
