/*
 * Inside an unquoted token, whitespace ends and emits the token, and end of input emits it too.
 */
namespace landenex.ooxlib.structures.wml.fieldcode.states
{
	public class InToken : State
	{
		public InToken(Tokenizer tokenizer) : base(tokenizer)
		{
		}

		public override void transit(State.CATEGORY category, char c)
		{
			switch (category)
			{
				case State.CATEGORY.QUOTE:
					// The token is not emitted here, so the input ab"c d" yields the single token
					// "abc d".
					state(new OnOpeningQuote(this.tokenizer));
					break;

				case State.CATEGORY.WHITESPACE:
					take();
					state(new InWhiteSpace(this.tokenizer));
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
			return "InToken";
		}
	}
}
