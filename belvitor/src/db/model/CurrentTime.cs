/*
 * Maps a row holding an id and one timestamp; ToString formats dtNow in the current culture's
 * default date-time format.
 */
namespace belvitor.db.model
{
	using System;
	
	public class CurrentTime
	{
		private long _dtID;
		
		private System.DateTime _dtNow;
		
		public virtual long dtID
		{
			get
			{
				return this._dtID;
			}
			set
			{
				this._dtID = value;
			}
		}
		
		public virtual System.DateTime dtNow
		{
			get
			{
				return this._dtNow;
			}
			set
			{
				this._dtNow = value;
			}
		}
		
		public override string ToString()
		{
			return this._dtNow.ToString();
		}
	}
}
