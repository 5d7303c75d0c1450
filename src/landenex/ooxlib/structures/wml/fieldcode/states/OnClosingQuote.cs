/*
 * Just after a closing quote, whitespace or end of input emits the token, and a character
 * continues it unquoted.
 */
namespace landenex.ooxlib.structures.wml.fieldcode.states
{
	public class OnClosingQuote : State
	{
		public OnClosingQuote(Tokenizer tokenizer) : base(tokenizer)
		{
		}

		public override void transit(State.CATEGORY category, char c)
		{
			switch (category)
			{
				case State.CATEGORY.QUOTE:
					// Another quote reopens quoting in the same token, so "a""b" yields "ab"
					// rather than a literal quote.
					state(new OnOpeningQuote(this.tokenizer));
					break;

				case State.CATEGORY.WHITESPACE:
					take();
					state(new InWhiteSpace(this.tokenizer));
					break;

				case State.CATEGORY.CHARACTER:
					accept(c);
					state(new InToken(this.tokenizer));
					break;

				case State.CATEGORY.EOS:
					take();
					state(new Terminated(this.tokenizer));
					break;
			}
		}

		public string toString()
		{
			return "OnClosingQuote";
		}
	}
}
