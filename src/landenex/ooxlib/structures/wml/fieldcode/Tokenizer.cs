/*
 * Splits a field instruction string into tokens, each flagged if it contains an escaped character.
 * tokenize resets everything, starts in InWhiteSpace, and feeds each character, after escape
 * handling, to the current state. The state calls back accept, take and state, and terminate
 * flushes at the end. tokens() returns the same list instance, which the next tokenize clears.
 */
using System.Collections.Generic;
using System.Text;
using NLog;

namespace landenex.ooxlib.structures.wml.fieldcode
{
	public class Tokenizer
	{
		private static readonly Logger log = NLog.LogManager.GetCurrentClassLogger();

		private static char ESCAPE = '\\';

		private bool _trace;

		/// <summary>
		/// Set when an escaped character enters the current token and reset by take, so the flag
		/// covers the whole token.
		/// </summary>
		private bool _escaping = false;

		private State _state;

		/// <summary>
		/// Read only by trace, to log the state before and after each character.
		/// </summary>
		private State _prevState;

		private IEnumerator<char> _iterator;

		private List<FieldTokenizeResult.StringWithHint> _tokens = new List<FieldTokenizeResult.StringWithHint>();

		private StringBuilder _sb = new StringBuilder();

		public class CharWithEscaping
		{
			public char character;

			public bool escaped;

			public CharWithEscaping(char character, bool escaped = false)
			{
				this.character = character;
				this.escaped = escaped;
			}
		}

		public Tokenizer(bool _trace = false)
		{
			this._trace = _trace;
		}

		/// <summary>
		/// A character other than a backslash passes through unchanged. A backslash at the end of
		/// input is returned as a plain backslash. A backslash before an escapable character is
		/// dropped, and that character is returned flagged as escaped. Before any other character,
		/// the backslash is fed to the state at once and the next character is returned plain. For
		/// example, a backslash then a quote gives an escaped quote, while a backslash then 'd'
		/// gives both characters.
		/// </summary>
		private CharWithEscaping handleEscape(char c)
		{
			if (c != Tokenizer.ESCAPE)
			{
				return new CharWithEscaping(c);
			}
			if (!_iterator.MoveNext())
			{
				return new CharWithEscaping(Tokenizer.ESCAPE);
			}
			c = _iterator.Current;
			bool needsEscape = State.needsEscape(c);
			if (!needsEscape)
			{
				this._state.transit(Tokenizer.ESCAPE, false);
			}
			return new CharWithEscaping(c, needsEscape);
		}

		public void tokenize(string field)
		{
			_state = new states.InWhiteSpace(this);
			this._tokens.Clear();
			this._sb.Clear();
			this._escaping = false;
			// The enumerator is a field so that handleEscape can consume the next character, which
			// advances this loop too.
			_iterator = ((IEnumerable<char>)field.ToCharArray()).GetEnumerator();
			while (_iterator.MoveNext())
			{
				_prevState = _state;
				CharWithEscaping c = handleEscape(_iterator.Current);
				if (c.escaped == true)
				{
					_escaping = true;
				}
				_state.transit(c.character, c.escaped);
			}
			_state.terminate();
		}

		public List<FieldTokenizeResult.StringWithHint> tokens()
		{
			return this._tokens;
		}

		public State state()
		{
			return this._state;
		}

		public void state(State _state)
		{
			this._state = _state;
		}

		public void accept(char c)
		{
			this._sb.Append(c);
		}

		/// <summary>
		/// Adds a token even when the buffer is empty. For example, input consisting of two quote
		/// marks yields one empty token.
		/// </summary>
		public void take()
		{
			this._tokens.Add(new FieldTokenizeResult.StringWithHint(_sb.ToString(), this._escaping));
			this._sb.Length = 0;
			this._escaping = false;
		}

		public void trace(string title, char c)
		{
			if (_trace)
			{
				log.Debug(c + " [" + title + "]  state: " + (_prevState) + " -> " + (_state) + " | " + (this._sb));
			}
		}
	}
}
