/*
 * Runs wap_qiandao_config_DAL through one sequence against the database named by the
 * ralnedexWAP_Check connection string: it adds two rows, updates and rereads the first, counts and
 * lists rows, pages them with both paging overloads of GetList, then deletes the second row and
 * checks it is gone. Each step prints a line, and Rows turns a returned DataSet into text.
 */
using System;
using System.Data;
using System.Linq;
using BralaRia.ClassManager.DAL;
using BralaRia.ClassManager.Model;
namespace QiandaoConfigExample
{
	/// <summary>
	/// Uses wap_qiandao_config_DAL as a caller would; start the SQL Server stand-in first (see README)
	/// </summary>
	public static class Program
	{
		public static void Main()
		{
			wap_qiandao_config_DAL dal = new wap_qiandao_config_DAL("ralnedexWAP_Check");
			wap_qiandao_config_Model first = new wap_qiandao_config_Model { coin = 10, Sitename = "alpha", hangbiaoshi = 2, siteid = 1, face = "", CoinIncrease = "", ExperienceIncrease = "", Greetings = "Welcome", DLLKEY = "" };
			wap_qiandao_config_Model second = new wap_qiandao_config_Model { coin = 20, Sitename = "beta", hangbiaoshi = 1, siteid = 1, face = "", CoinIncrease = "", ExperienceIncrease = "", Greetings = "Hello", DLLKEY = "" };
			// Add returns the new row's ID, and storing it on the model is what lets Update,
			// GetModel and Delete below find the row.
			first.ID = dal.Add(first);
			second.ID = dal.Add(second);
			Console.WriteLine("Add: IDs " + first.ID + " and " + second.ID);
			first.coin = 15;
			dal.Update(first);
			wap_qiandao_config_Model read = dal.GetModel(first.ID);
			Console.WriteLine("Update, GetModel(" + first.ID + "): coin " + read.coin + ", Sitename " + read.Sitename);
			Console.WriteLine("GetListCount(\"siteid=1\"): " + dal.GetListCount("siteid=1"));
			Console.WriteLine("GetList(1, \"\", \"coin desc\"): " + Rows(dal.GetList(1, "", "coin desc"), "Sitename"));
			// The tests show the arguments as page size, page index, order type (0 ascending) and
			// condition; if these two rows are the only ones, page 1 holds hangbiaoshi 1 then 2,
			// so beta prints before alpha.
			Console.WriteLine("UP_GetRecordByPage, page 1 by hangbiaoshi: " + Rows(dal.GetList(10, 1, 0, ""), "Sitename"));
			// Only coin and Sitename come back, so Rows is asked for just those two columns.
			Console.WriteLine("UP_GetRecordByPageOrder, page 1 of coin,Sitename by coin desc: " + Rows(dal.GetList(10, 1, "", "coin,Sitename", "coin", 2, 1), "coin", "Sitename"));
			dal.Delete(second.ID);
			// GetModel gives null for an ID with no row.
			Console.WriteLine("Delete(" + second.ID + "), GetModel: " + (dal.GetModel(second.ID) == null ? "null" : "still there"));
		}

		private static string Rows(DataSet ds, params string[] columns)
		{
			// Reads only the first table, joining the chosen columns of a row with spaces and the
			// rows with " | "; with coins 15 and 20 as the only rows, the top-1 query above by
			// coin desc prints just beta.
			return string.Join(" | ", ds.Tables[0].Rows.Cast<DataRow>().Select(row => string.Join(" ", columns.Select(column => row[column]))));
		}
	}
}
