/*
 * Holds one wap_qiandao_config row as plain get/set properties, one for each column. The DAL's
 * GetModel fills it, and Add and Update read it back. [Serializable] lets instances be serialized.
 */
using System;
namespace BralaRia.ClassManager.Model
{
	/// <summary>
	/// wap_qiandao_config:实体类
	/// </summary>
	[Serializable]
	public class wap_qiandao_config_Model
	{
		/// <summary>
		/// Leaves every field at its default, and GetModel relies on that before it fills in the
		/// columns it finds.
		/// </summary>
		public wap_qiandao_config_Model()
		{}
		#region Model
		/// <summary>
		/// Numeric fields start at 0 and string fields at null. GetModel leaves a numeric field at
		/// 0 when its column is NULL, and Add and Update write whatever value is held here.
		/// </summary>
		private long _id;
		private long _coin;
		private long _experience;
		private string _face;
		private long _signincap;
		private long _signinfloor;
		private string _coinincrease;
		private string _experienceincrease;
		private long _newsignintop;
		private long _starsignintop;
		private long _firstsignincoin;
		private long _firstsigninexperience;
		private long _allfirstsignincoin;
		private long _allfirstsigninexperience;
		private long _allcoinincrease;
		private string _sitename;
		private string _greetings;
		private long _siteid;
		private string _dllkey;
		private long _hangbiaoshi;
		/// <summary>
		/// Add does not send this value. Update uses it only in its where clause to pick the row.
		/// </summary>
		public long ID
		{
			set{ _id=value;}
			get{return _id;}
		}
		public long coin
		{
			set{ _coin=value;}
			get{return _coin;}
		}
		public long experience
		{
			set{ _experience=value;}
			get{return _experience;}
		}
		public string face
		{
			set{ _face=value;}
			get{return _face;}
		}
		public long SigninCap
		{
			set{ _signincap=value;}
			get{return _signincap;}
		}
		public long SigninFloor
		{
			set{ _signinfloor=value;}
			get{return _signinfloor;}
		}
		public string CoinIncrease
		{
			set{ _coinincrease=value;}
			get{return _coinincrease;}
		}
		public string ExperienceIncrease
		{
			set{ _experienceincrease=value;}
			get{return _experienceincrease;}
		}
		public long NewSigninTop
		{
			set{ _newsignintop=value;}
			get{return _newsignintop;}
		}
		public long StarSigninTop
		{
			set{ _starsignintop=value;}
			get{return _starsignintop;}
		}
		public long FirstSigninCoin
		{
			set{ _firstsignincoin=value;}
			get{return _firstsignincoin;}
		}
		public long FirstSigninExperience
		{
			set{ _firstsigninexperience=value;}
			get{return _firstsigninexperience;}
		}
		public long ALLFirstSigninCoin
		{
			set{ _allfirstsignincoin=value;}
			get{return _allfirstsignincoin;}
		}
		public long ALLFirstSigninExperience
		{
			set{ _allfirstsigninexperience=value;}
			get{return _allfirstsigninexperience;}
		}
		public long ALLCoinIncrease
		{
			set{ _allcoinincrease=value;}
			get{return _allcoinincrease;}
		}
		public string Sitename
		{
			set{ _sitename=value;}
			get{return _sitename;}
		}
		public string Greetings
		{
			set{ _greetings=value;}
			get{return _greetings;}
		}
		public long siteid
		{
			set{ _siteid=value;}
			get{return _siteid;}
		}
		public string DLLKEY
		{
			set{ _dllkey=value;}
			get{return _dllkey;}
		}
		/// <summary>
		/// Held as a long here, while the DAL binds it as an Int parameter when it writes.
		/// </summary>
		public long hangbiaoshi
		{
			set{ _hangbiaoshi=value;}
			get{return _hangbiaoshi;}
		}
		#endregion Model

	}
}
