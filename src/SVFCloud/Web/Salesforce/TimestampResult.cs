/*
 * Adds a Timestamp to a limit-info result, routing each assignment through the inherited
 * notifier's Set with the property expression.
 */
using System;
using System.Linq.Expressions;

namespace SVFCloud.Web.Salesforce
{
	public class TimestampResult : LimitInfoResult
	{
		private DateTime timestamp;
		
		/// <summary>
		/// Timestamp property.
		/// </summary>
		public DateTime Timestamp
		{
			get { return this.timestamp; }
			set { this.notifier.Set(ref this.timestamp, value, () => this.Timestamp); }
		}
	
	}
}
