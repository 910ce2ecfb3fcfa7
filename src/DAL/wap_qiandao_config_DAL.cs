/*
 * Reads and writes rows of the wap_qiandao_config table through DbHelperSQL, and every call uses
 * the connection string that the constructor looks up by instance name. Add and Update send all
 * nineteen data columns as typed parameters taken from a wap_qiandao_config_Model. Delete and
 * GetModel pick one row by ID, and GetModel turns that row back into a model. The count and list
 * methods append the caller's where and order text directly to the SQL, while the two paging
 * overloads pass their arguments as parameters to stored procedures named in the command text.
 * Only the two connection fields hold state, so the methods can be called in any order.
 */
using System;
using System.Data;
using System.Text;
using System.Data.SqlClient;
using BralaRia.ClassManager.ExUtility;
using BralaRia.ClassManager.Model;
namespace BralaRia.ClassManager.DAL
{
	/// <summary>
	/// 数据访问类:wap_qiandao_config
	/// </summary>
	public class wap_qiandao_config_DAL
	{
		/// <summary>
		/// The initial value is never read, because the only constructor overwrites it before any
		/// method runs.
		/// </summary>
		private string _InstanceName = "ralnedexWAP_Check";
		/// <summary>
		/// Connection string shared by every query; it stays empty until the constructor fills it.
		/// </summary>
		private string _ConnStr = "";
		public wap_qiandao_config_DAL(string InstanceName)
		{
			_InstanceName = InstanceName;
			// The lookup happens only once, here, and no method reassigns _ConnStr. An instance
			// therefore stays bound to one database, and a changed instance name needs a new
			// object.
			_ConnStr = PubConstant.GetConnectionString(_InstanceName);
		}

		#region  BasicMethod

		/// <summary>
		/// 增加一条数据
		/// </summary>
		public int Add(BralaRia.ClassManager.Model.wap_qiandao_config_Model model)
		{
			// Builds a single batch of the insert followed by select @@IDENTITY, so the one scalar
			// that comes back is the identity value SQL Server last generated in this session,
			// which is the new row's ID. The model's ID is not sent.
			StringBuilder strSql=new StringBuilder();
			strSql.Append("insert into wap_qiandao_config(");
			strSql.Append("coin,experience,face,SigninCap,SigninFloor,CoinIncrease,ExperienceIncrease,NewSigninTop,StarSigninTop,FirstSigninCoin,FirstSigninExperience,ALLFirstSigninCoin,ALLFirstSigninExperience,ALLCoinIncrease,Sitename,Greetings,siteid,DLLKEY,hangbiaoshi)");
			strSql.Append(" values (");
			strSql.Append("@coin,@experience,@face,@SigninCap,@SigninFloor,@CoinIncrease,@ExperienceIncrease,@NewSigninTop,@StarSigninTop,@FirstSigninCoin,@FirstSigninExperience,@ALLFirstSigninCoin,@ALLFirstSigninExperience,@ALLCoinIncrease,@Sitename,@Greetings,@siteid,@DLLKEY,@hangbiaoshi)");
			strSql.Append(";select @@IDENTITY");
			// Each index set below must match the position in this array. Names, not positions,
			// tie each value to its placeholder in the SQL text.
			SqlParameter[] parameters = {
					new SqlParameter("@coin", SqlDbType.BigInt),
					new SqlParameter("@experience", SqlDbType.BigInt),
					new SqlParameter("@face", SqlDbType.NVarChar),
					new SqlParameter("@SigninCap", SqlDbType.BigInt),
					new SqlParameter("@SigninFloor", SqlDbType.BigInt),
					new SqlParameter("@CoinIncrease", SqlDbType.NVarChar),
					new SqlParameter("@ExperienceIncrease", SqlDbType.NVarChar),
					new SqlParameter("@NewSigninTop", SqlDbType.BigInt),
					new SqlParameter("@StarSigninTop", SqlDbType.BigInt),
					new SqlParameter("@FirstSigninCoin", SqlDbType.BigInt),
					new SqlParameter("@FirstSigninExperience", SqlDbType.BigInt),
					new SqlParameter("@ALLFirstSigninCoin", SqlDbType.BigInt),
					new SqlParameter("@ALLFirstSigninExperience", SqlDbType.BigInt),
					new SqlParameter("@ALLCoinIncrease", SqlDbType.BigInt),
					new SqlParameter("@Sitename", SqlDbType.NVarChar),
					new SqlParameter("@Greetings", SqlDbType.NVarChar),
					new SqlParameter("@siteid", SqlDbType.BigInt),
					new SqlParameter("@DLLKEY", SqlDbType.NVarChar),
					new SqlParameter("@hangbiaoshi", SqlDbType.Int)
			};
			parameters[0].Value = model.coin;
			parameters[1].Value = model.experience;
			parameters[2].Value = model.face;
			parameters[3].Value = model.SigninCap;
			parameters[4].Value = model.SigninFloor;
			parameters[5].Value = model.CoinIncrease;
			parameters[6].Value = model.ExperienceIncrease;
			parameters[7].Value = model.NewSigninTop;
			parameters[8].Value = model.StarSigninTop;
			parameters[9].Value = model.FirstSigninCoin;
			parameters[10].Value = model.FirstSigninExperience;
			parameters[11].Value = model.ALLFirstSigninCoin;
			parameters[12].Value = model.ALLFirstSigninExperience;
			parameters[13].Value = model.ALLCoinIncrease;
			parameters[14].Value = model.Sitename;
			parameters[15].Value = model.Greetings;
			parameters[16].Value = model.siteid;
			parameters[17].Value = model.DLLKEY;
			parameters[18].Value = model.hangbiaoshi;
            object obj = DbHelperSQL.ExecuteScalar(_ConnStr,CommandType.Text,strSql.ToString(),parameters);
			// If the scalar result is null, the method returns 1 instead of an identity value.
			if (obj == null)
			{
				return 1;
			}
			else
			{
				// @@IDENTITY comes back as a numeric value, and Convert.ToInt32 narrows it to int.
				return Convert.ToInt32(obj);
			}
		}
		/// <summary>
		/// 更新一条数据
		/// </summary>
		public void Update(BralaRia.ClassManager.Model.wap_qiandao_config_Model model)
		{
			// Overwrites every data column of the row whose ID equals model.ID. Any field not set
			// on the model is written with its default, such as 0 for numbers.
			StringBuilder strSql=new StringBuilder();
			strSql.Append("update wap_qiandao_config set ");
			strSql.Append("coin=@coin,");
			strSql.Append("experience=@experience,");
			strSql.Append("face=@face,");
			strSql.Append("SigninCap=@SigninCap,");
			strSql.Append("SigninFloor=@SigninFloor,");
			strSql.Append("CoinIncrease=@CoinIncrease,");
			strSql.Append("ExperienceIncrease=@ExperienceIncrease,");
			strSql.Append("NewSigninTop=@NewSigninTop,");
			strSql.Append("StarSigninTop=@StarSigninTop,");
			strSql.Append("FirstSigninCoin=@FirstSigninCoin,");
			strSql.Append("FirstSigninExperience=@FirstSigninExperience,");
			strSql.Append("ALLFirstSigninCoin=@ALLFirstSigninCoin,");
			strSql.Append("ALLFirstSigninExperience=@ALLFirstSigninExperience,");
			strSql.Append("ALLCoinIncrease=@ALLCoinIncrease,");
			strSql.Append("Sitename=@Sitename,");
			strSql.Append("Greetings=@Greetings,");
			strSql.Append("siteid=@siteid,");
			strSql.Append("DLLKEY=@DLLKEY,");
			strSql.Append("hangbiaoshi=@hangbiaoshi");
			strSql.Append(" where ID=@ID  ");
			// @ID comes first in this array but last in the SQL text. Binding is by name, so only
			// the array indexes used below have to line up.
			SqlParameter[] parameters = {
					new SqlParameter("@ID", SqlDbType.BigInt),
					new SqlParameter("@coin", SqlDbType.BigInt),
					new SqlParameter("@experience", SqlDbType.BigInt),
					new SqlParameter("@face", SqlDbType.NVarChar),
					new SqlParameter("@SigninCap", SqlDbType.BigInt),
					new SqlParameter("@SigninFloor", SqlDbType.BigInt),
					new SqlParameter("@CoinIncrease", SqlDbType.NVarChar),
					new SqlParameter("@ExperienceIncrease", SqlDbType.NVarChar),
					new SqlParameter("@NewSigninTop", SqlDbType.BigInt),
					new SqlParameter("@StarSigninTop", SqlDbType.BigInt),
					new SqlParameter("@FirstSigninCoin", SqlDbType.BigInt),
					new SqlParameter("@FirstSigninExperience", SqlDbType.BigInt),
					new SqlParameter("@ALLFirstSigninCoin", SqlDbType.BigInt),
					new SqlParameter("@ALLFirstSigninExperience", SqlDbType.BigInt),
					new SqlParameter("@ALLCoinIncrease", SqlDbType.BigInt),
					new SqlParameter("@Sitename", SqlDbType.NVarChar),
					new SqlParameter("@Greetings", SqlDbType.NVarChar),
					new SqlParameter("@siteid", SqlDbType.BigInt),
					new SqlParameter("@DLLKEY", SqlDbType.NVarChar),
					new SqlParameter("@hangbiaoshi", SqlDbType.Int)};
			parameters[0].Value = model.ID;
			parameters[1].Value = model.coin;
			parameters[2].Value = model.experience;
			parameters[3].Value = model.face;
			parameters[4].Value = model.SigninCap;
			parameters[5].Value = model.SigninFloor;
			parameters[6].Value = model.CoinIncrease;
			parameters[7].Value = model.ExperienceIncrease;
			parameters[8].Value = model.NewSigninTop;
			parameters[9].Value = model.StarSigninTop;
			parameters[10].Value = model.FirstSigninCoin;
			parameters[11].Value = model.FirstSigninExperience;
			parameters[12].Value = model.ALLFirstSigninCoin;
			parameters[13].Value = model.ALLFirstSigninExperience;
			parameters[14].Value = model.ALLCoinIncrease;
			parameters[15].Value = model.Sitename;
			parameters[16].Value = model.Greetings;
			parameters[17].Value = model.siteid;
			parameters[18].Value = model.DLLKEY;
			parameters[19].Value = model.hangbiaoshi;

            // The affected-row count is discarded, so this method gives no sign when no row has
            // that ID.
            DbHelperSQL.ExecuteNonQuery(_ConnStr,CommandType.Text,strSql.ToString(),parameters);
		}

		/// <summary>
		/// 删除一条数据
		/// </summary>
		public void Delete(long ID)
		{
			
			// Removes the row with the given ID. As with Update, this method does not report an ID
			// that does not exist.
			StringBuilder strSql=new StringBuilder();
			strSql.Append("delete from wap_qiandao_config ");
			strSql.Append(" where ID=@ID ");
			SqlParameter[] parameters = {
					new SqlParameter("@ID", SqlDbType.BigInt)			};
			parameters[0].Value = ID;

            DbHelperSQL.ExecuteNonQuery(_ConnStr,CommandType.Text,strSql.ToString(),parameters);
		}


		/// <summary>
		/// 得到一个对象实体
		/// </summary>
		public BralaRia.ClassManager.Model.wap_qiandao_config_Model GetModel(long ID)
		{
			
			// top 1 limits the result to at most one row, even if ID were not unique.
			StringBuilder strSql=new StringBuilder();
			strSql.Append("select  top 1 ID,coin,experience,face,SigninCap,SigninFloor,CoinIncrease,ExperienceIncrease,NewSigninTop,StarSigninTop,FirstSigninCoin,FirstSigninExperience,ALLFirstSigninCoin,ALLFirstSigninExperience,ALLCoinIncrease,Sitename,Greetings,siteid,DLLKEY,hangbiaoshi from wap_qiandao_config ");
			strSql.Append(" where ID=@ID ");
			SqlParameter[] parameters = {
					new SqlParameter("@ID", SqlDbType.BigInt)			};
			parameters[0].Value = ID;

			// The model is created before the query runs, but it is returned only when a row comes
			// back.
			BralaRia.ClassManager.Model.wap_qiandao_config_Model model=new BralaRia.ClassManager.Model.wap_qiandao_config_Model();
            DataSet ds = DbHelperSQL.ExecuteDataset(_ConnStr,CommandType.Text,strSql.ToString(),parameters);
			// No matching row returns null rather than an empty model, so callers must check for
			// null.
			if(ds.Tables[0].Rows.Count>0)
			{
				// A NULL column reads back as DBNull, whose ToString is empty. Each numeric field
				// is therefore parsed only when text is present, and otherwise it keeps its
				// default of 0.
				if(ds.Tables[0].Rows[0]["ID"].ToString()!="")
				{
					model.ID=long.Parse(ds.Tables[0].Rows[0]["ID"].ToString());
				}
				if(ds.Tables[0].Rows[0]["coin"].ToString()!="")
				{
					model.coin=long.Parse(ds.Tables[0].Rows[0]["coin"].ToString());
				}
				if(ds.Tables[0].Rows[0]["experience"].ToString()!="")
				{
					model.experience=long.Parse(ds.Tables[0].Rows[0]["experience"].ToString());
				}
				// String columns are copied without a check, so a NULL value here becomes an empty
				// string rather than null.
				model.face=ds.Tables[0].Rows[0]["face"].ToString();
				if(ds.Tables[0].Rows[0]["SigninCap"].ToString()!="")
				{
					model.SigninCap=long.Parse(ds.Tables[0].Rows[0]["SigninCap"].ToString());
				}
				if(ds.Tables[0].Rows[0]["SigninFloor"].ToString()!="")
				{
					model.SigninFloor=long.Parse(ds.Tables[0].Rows[0]["SigninFloor"].ToString());
				}
				model.CoinIncrease=ds.Tables[0].Rows[0]["CoinIncrease"].ToString();
				model.ExperienceIncrease=ds.Tables[0].Rows[0]["ExperienceIncrease"].ToString();
				if(ds.Tables[0].Rows[0]["NewSigninTop"].ToString()!="")
				{
					model.NewSigninTop=long.Parse(ds.Tables[0].Rows[0]["NewSigninTop"].ToString());
				}
				if(ds.Tables[0].Rows[0]["StarSigninTop"].ToString()!="")
				{
					model.StarSigninTop=long.Parse(ds.Tables[0].Rows[0]["StarSigninTop"].ToString());
				}
				if(ds.Tables[0].Rows[0]["FirstSigninCoin"].ToString()!="")
				{
					model.FirstSigninCoin=long.Parse(ds.Tables[0].Rows[0]["FirstSigninCoin"].ToString());
				}
				if(ds.Tables[0].Rows[0]["FirstSigninExperience"].ToString()!="")
				{
					model.FirstSigninExperience=long.Parse(ds.Tables[0].Rows[0]["FirstSigninExperience"].ToString());
				}
				if(ds.Tables[0].Rows[0]["ALLFirstSigninCoin"].ToString()!="")
				{
					model.ALLFirstSigninCoin=long.Parse(ds.Tables[0].Rows[0]["ALLFirstSigninCoin"].ToString());
				}
				if(ds.Tables[0].Rows[0]["ALLFirstSigninExperience"].ToString()!="")
				{
					model.ALLFirstSigninExperience=long.Parse(ds.Tables[0].Rows[0]["ALLFirstSigninExperience"].ToString());
				}
				if(ds.Tables[0].Rows[0]["ALLCoinIncrease"].ToString()!="")
				{
					model.ALLCoinIncrease=long.Parse(ds.Tables[0].Rows[0]["ALLCoinIncrease"].ToString());
				}
				model.Sitename=ds.Tables[0].Rows[0]["Sitename"].ToString();
				model.Greetings=ds.Tables[0].Rows[0]["Greetings"].ToString();
				if(ds.Tables[0].Rows[0]["siteid"].ToString()!="")
				{
					model.siteid=long.Parse(ds.Tables[0].Rows[0]["siteid"].ToString());
				}
				model.DLLKEY=ds.Tables[0].Rows[0]["DLLKEY"].ToString();
				if(ds.Tables[0].Rows[0]["hangbiaoshi"].ToString()!="")
				{
					model.hangbiaoshi=long.Parse(ds.Tables[0].Rows[0]["hangbiaoshi"].ToString());
				}
				return model;
			}
			else
			{
				return null;
			}
		}

		/// <summary>
		/// 获得数据总数
		/// </summary>
		public int GetListCount(string strWhere)
		{
			// strWhere is appended as given after " where ". An empty or all-blank string counts
			// the whole table, and null would throw at Trim. Example: "siteid=3" gives "select
			// count(*) FROM wap_qiandao_config  where siteid=3".
			StringBuilder strSql=new StringBuilder();
			strSql.Append("select count(*)");
			strSql.Append(" FROM wap_qiandao_config ");
			if(strWhere.Trim()!="")
			{
				strSql.Append(" where "+strWhere);
			}
			// The scalar result is turned into text and then parsed back to int.
			return int.Parse(DbHelperSQL.ExecuteScalar(_ConnStr,CommandType.Text,strSql.ToString()).ToString());
		}

		/// <summary>
		/// 获得数据列表
		/// </summary>
		public DataSet GetList(string strWhere)
		{
			// Uses the same filter rule as GetListCount but returns every column. No order by is
			// added, so the row order is not fixed.
			StringBuilder strSql=new StringBuilder();
			strSql.Append("select ID,coin,experience,face,SigninCap,SigninFloor,CoinIncrease,ExperienceIncrease,NewSigninTop,StarSigninTop,FirstSigninCoin,FirstSigninExperience,ALLFirstSigninCoin,ALLFirstSigninExperience,ALLCoinIncrease,Sitename,Greetings,siteid,DLLKEY,hangbiaoshi ");
			strSql.Append(" FROM wap_qiandao_config ");
			if(strWhere.Trim()!="")
			{
				strSql.Append(" where "+strWhere);
			}
            return DbHelperSQL.ExecuteDataset(_ConnStr,CommandType.Text, strSql.ToString());
		}

		/// <summary>
		/// 获得前几行数据
		/// </summary>
		public DataSet GetList(int Top,string strWhere,string filedOrder)
		{
			// Example: Top=5, strWhere "siteid=1" and filedOrder "ID desc" build "select  top 5
			// ID,... FROM wap_qiandao_config  where siteid=1 order by ID desc".
			StringBuilder strSql=new StringBuilder();
			strSql.Append("select ");
			// A Top of zero or less leaves out the TOP clause and returns every matching row.
			if(Top>0)
			{
				strSql.Append(" top "+Top.ToString());
			}
			strSql.Append(" ID,coin,experience,face,SigninCap,SigninFloor,CoinIncrease,ExperienceIncrease,NewSigninTop,StarSigninTop,FirstSigninCoin,FirstSigninExperience,ALLFirstSigninCoin,ALLFirstSigninExperience,ALLCoinIncrease,Sitename,Greetings,siteid,DLLKEY,hangbiaoshi ");
			strSql.Append(" FROM wap_qiandao_config ");
			if(strWhere.Trim()!="")
			{
				strSql.Append(" where "+strWhere);
			}
			// filedOrder is also appended as given. A blank value adds no order by.
			if(filedOrder.Trim()!="")
			{
				strSql.Append(" order by " + filedOrder);
			}
            return DbHelperSQL.ExecuteDataset(_ConnStr, CommandType.Text, strSql.ToString());
		}

		/// <summary>
		/// 分页获取数据列表
		/// </summary>
		public DataSet GetList(int PageSize,int PageIndex,int OrderType,string strWhere)
		{
            // Paging is handed to the UP_GetRecordByPage procedure. The table name and the field
            // hangbiaoshi are fixed here, and only page size, page index, order type and filter
            // come from the caller.
            StringBuilder strSql = new StringBuilder();
            strSql.Append("exec UP_GetRecordByPage @tblName,@fldName,@PageSize,@PageIndex,@IsReCount,@OrderType,@strWhere");
            SqlParameter[] parameters = {
					new SqlParameter("@tblName", SqlDbType.VarChar),
					new SqlParameter("@fldName", SqlDbType.VarChar),
					new SqlParameter("@PageSize", SqlDbType.Int),
					new SqlParameter("@PageIndex", SqlDbType.Int),
					new SqlParameter("@IsReCount", SqlDbType.Int),
					new SqlParameter("@OrderType", SqlDbType.Bit),
					new SqlParameter("@strWhere", SqlDbType.VarChar),
					};
			parameters[0].Value = "wap_qiandao_config";
			parameters[1].Value = "hangbiaoshi";
			parameters[2].Value = PageSize;
			parameters[3].Value = PageIndex;
			// IsReCount is always 0 for this call.
			parameters[4].Value = 0;
			parameters[5].Value = OrderType;
			parameters[6].Value = strWhere;	
            return DbHelperSQL.ExecuteDataset(_ConnStr,CommandType.Text, strSql.ToString(), parameters);
        }
		
		/// <summary>
		/// 分页获取数据列表
		/// </summary>
		public DataSet GetList(int PageSize,int PageIndex,string strWhere,string ShowFldName,string OrderfldName,int TotalCount,int OrderType)
		{
            // UP_GetRecordByPageOrder lets the caller choose the returned fields, since
            // ShowFldName goes to @fldName, and the ordering field. It also takes a TotalCount
            // supplied by the caller instead of one counted here.
            StringBuilder strSql = new StringBuilder();
            strSql.Append("exec UP_GetRecordByPageOrder @tblName,@fldName,@OrderfldName,@StatfldName,@TotalCount,@PageSize,@PageIndex,@IsReCount,@OrderType,@strWhere");
            SqlParameter[] parameters = {
					new SqlParameter("@tblName", SqlDbType.VarChar),
					new SqlParameter("@fldName", SqlDbType.VarChar),
					new SqlParameter("@OrderfldName", SqlDbType.VarChar),
					new SqlParameter("@StatfldName", SqlDbType.VarChar),
					new SqlParameter("@TotalCount", SqlDbType.Int),
					new SqlParameter("@PageSize", SqlDbType.Int),
					new SqlParameter("@PageIndex", SqlDbType.Int),
					new SqlParameter("@IsReCount", SqlDbType.Int),
					new SqlParameter("@OrderType", SqlDbType.Bit),
					new SqlParameter("@strWhere", SqlDbType.VarChar),
					};
			parameters[0].Value = "wap_qiandao_config";
			parameters[1].Value = ShowFldName;
			parameters[2].Value = OrderfldName;
			// StatfldName is always sent as an empty string, and IsReCount below is always 0.
			parameters[3].Value = "";
			parameters[4].Value = TotalCount;
			parameters[5].Value = PageSize;
			parameters[6].Value = PageIndex;
			parameters[7].Value = 0;
			parameters[8].Value = OrderType;
			parameters[9].Value = strWhere;	
            return DbHelperSQL.ExecuteDataset(_ConnStr,CommandType.Text, strSql.ToString(), parameters);
        }

		#endregion  BasicMethod
	}
}
