/*
 * Inside quotes, whitespace and characters are kept verbatim. A quote moves to OnClosingQuote
 * without ending the token, and end of input emits the unfinished token.
 */
namespace landenex.ooxlib.structures.wml.fieldcode.states
{
	public class InQuotedToken : State
	{
		public InQuotedToken(Tokenizer tokenizer) : base(tokenizer)
		{
		}

		public override void transit(State.CATEGORY category, char c)
		{
			switch (category)
			{
				case State.CATEGORY.QUOTE:
					// OnClosingQuote decides whether the token ends, so the input "a b" followed
					// by c yields the single token "a bc".
					state(new OnClosingQuote(this.tokenizer));
					break;

				case State.CATEGORY.WHITESPACE:
					accept(c);
					break;

				case State.CATEGORY.CHARACTER:
					accept(c);
					break;

				case State.CATEGORY.EOS:
					take();
					state(new Terminated(this.tokenizer));
					break;
			}
		}

		public string toString()
		{
			return "InQuotedToken";
		}
	}
}
