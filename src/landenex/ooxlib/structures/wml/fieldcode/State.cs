/*
 * Base class for the states of the field-instruction tokenizer. Each input character is sorted
 * into a category (whitespace, quote, ordinary character or end of input) and passed to the
 * subclass's transit. The protected helpers forward to the owning Tokenizer, which holds the
 * current state, the text buffer and the token list. A state moves on by installing a new instance
 * through state(...).
 */
using NLog;

namespace landenex.ooxlib.structures.wml.fieldcode
{
	using states = structures.wml.fieldcode.states;

	public abstract class State
	{
		protected Tokenizer tokenizer;

		private static readonly Logger log = NLog.LogManager.GetCurrentClassLogger();

		public enum CATEGORY
		{
			WHITESPACE, QUOTE, CHARACTER, EOS
		}

		/// <summary>
		/// Accepts the ASCII double quote and three typographic quote marks as quote characters.
		/// </summary>
		public static bool quote(char c)
		{
			switch (c)
			{
				case '"':
				case '“':
				case '”':
				case '„':
					return true;
			}
			return false;
		}

		/// <summary>
		/// Accepts tab, space, no-break space, four-per-em space and ideographic space.
		/// </summary>
		public static bool whitespace(char c)
		{
			switch (c)
			{
				case '\t':
				case ' ':
				case '\u00A0':
				case '\u2005':
				case '\u3000':
					return true;
			}
			return false;
		}

		/// <summary>
		/// The Tokenizer uses this to decide whether a backslash escapes the next character (drops
		/// the backslash) or stays literal.
		/// </summary>
		public static bool needsEscape(char c)
		{
			switch (c)
			{
				case '"':
				case '“':
				case '”':
				case '„':
				case '\\':
				case '»':
				case '«':
					return true;
			}
			return false;
		}

		public static bool option(char c)
		{
			switch (c)
			{
				case '*':
				case '#':
				case '@':
					return true;
			}
			return false;
		}

		public abstract void transit(State.CATEGORY category, char c);

		public State(Tokenizer tokenizer)
		{
			this.tokenizer = tokenizer;
		}

		public void transit(char c, bool escaped)
		{
			CATEGORY category = categoryOf(c, escaped);
			this.transit(category, c);
			trace(category, c, escaped);
		}

		public void terminate()
		{
			// End of input is sent as EOS with a placeholder character, so the current state can
			// flush any pending token.
			this.transit(CATEGORY.EOS, '\0');
		}

		private static CATEGORY categoryOf(char c, bool escaped)
		{
			// Whitespace is tested first, so escaping never turns whitespace into a character. An
			// escaped quote becomes CHARACTER and is kept as text.
			if (whitespace(c))
			{
				return CATEGORY.WHITESPACE;
			}
			else
			{
				return quote(c) && !escaped ? CATEGORY.QUOTE : CATEGORY.CHARACTER;
			}
		}

		public void trace(CATEGORY category, char c, bool escaped)
		{
			this.trace(this.ToString() + "/" + tokenizer.ToString() + (escaped ? "/ESCAPED" : ""), c);
		}

		protected void trace(string title, char c)
		{
			this.tokenizer.trace(title, c);
		}

		protected void state(State state)
		{
			this.tokenizer.state(state);
		}

		protected void take()
		{
			this.tokenizer.take();
		}

		protected void accept(char c)
		{
			this.tokenizer.accept(c);
		}
	}
}
