/*
 * Defines attributes that tag a class with an integer event type; a class may carry several.
 */
using System;

namespace Model
{
	[System.AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
	public abstract class AEventAttribute: Attribute
	{
		public int Type { get; private set; }

		protected AEventAttribute(int type)
		{
			this.Type = type;
		}
	}

	public class EventAttribute: AEventAttribute
	{
		public EventAttribute(int type): base(type)
		{
		}
	}
}
