/*
 * Just after an opening quote, any character starts the quoted text.
 */
namespace landenex.ooxlib.structures.wml.fieldcode.states
{
	public class OnOpeningQuote : State
	{
		public OnOpeningQuote(Tokenizer tokenizer) : base(tokenizer)
		{
		}

		public override void transit(State.CATEGORY category, char c)
		{
			switch (category)
			{
				case State.CATEGORY.QUOTE:
					state(new OnClosingQuote(this.tokenizer));
					break;

				case State.CATEGORY.WHITESPACE:
					accept(c);
					state(new InQuotedToken(this.tokenizer));
					break;

				case State.CATEGORY.CHARACTER:
					accept(c);
					state(new InQuotedToken(this.tokenizer));
					break;

				case State.CATEGORY.EOS:
					// The buffer may be empty here, so a lone trailing quote emits an empty token.
					take();
					state(new Terminated(this.tokenizer));
					break;
			}
		}

		public string toString()
		{
			return "OnOpeningQuote";
		}
	}
}
