/*
 * Start state and the state between tokens: whitespace has no case and is skipped without changing
 * state.
 */
namespace landenex.ooxlib.structures.wml.fieldcode.states
{
	public class InWhiteSpace : State
	{
		public InWhiteSpace(Tokenizer tokenizer) : base(tokenizer)
		{
		}

		public override void transit(State.CATEGORY category, char c)
		{
			switch (category)
			{
				case State.CATEGORY.QUOTE:
					state(new OnOpeningQuote(this.tokenizer));
					break;

				case State.CATEGORY.CHARACTER:
					accept(c);
					state(new InToken(this.tokenizer));
					break;

				case State.CATEGORY.EOS:
					// Nothing is taken here, so empty or all-whitespace input produces no tokens.
					state(new Terminated(this.tokenizer));
					break;
			}
		}

		public string toString()
		{
			return "InWhiteSpace";
		}
	}
}
