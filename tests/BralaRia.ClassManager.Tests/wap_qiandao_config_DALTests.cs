/*
 * The static constructor starts one SqlServerStandIn for the test process. It listens on the port
 * given after the comma in the Data Source of the ralnedexWAP_Check connection string and loads
 * wap_qiandao_config.sql from the output folder. The tests then drive wap_qiandao_config_DAL
 * through it: Config builds rows, Add writes them, and GetModel, GetListCount and the GetList
 * overloads read them back. All tests share one in-memory database whose rows are never cleared,
 * so each test filters on its own siteid unless it means all rows.
 */
using System;
using System.Configuration;
using System.Data;
using System.Data.SqlClient;
using System.IO;
using System.Linq;
using BralaRia.ClassManager.DAL;
using BralaRia.ClassManager.Model;
using SqlServerStub;
using Xunit;
namespace BralaRia.ClassManager.Tests
{
	/// <summary>
	/// The DAL's jobs against the SQL Server stand-in; each test keeps to its own siteid
	/// </summary>
	public class wap_qiandao_config_DALTests
	{
		/// <summary>
		/// xUnit builds a new class instance per test, so each test gets its own DAL, but all of
		/// them reach the same server and data.
		/// </summary>
		private readonly wap_qiandao_config_DAL _dal = new wap_qiandao_config_DAL("ralnedexWAP_Check");

		static wap_qiandao_config_DALTests()
		{
			string dataSource = new SqlConnectionStringBuilder(ConfigurationManager.ConnectionStrings["ralnedexWAP_Check"].ConnectionString).DataSource;
			// The script path is the test output folder, so the script has to be copied there at
			// build time.
			new SqlServerStandIn(int.Parse(dataSource.Split(',')[1]), Path.Combine(AppContext.BaseDirectory, "wap_qiandao_config.sql"));
		}

		private static wap_qiandao_config_Model Config(long siteid, long coin, int hangbiaoshi)
		{
			// Sitename is "site" plus coin so that rows can be told apart, and the non-ASCII
			// Greetings checks that Unicode text survives the round trip.
			return new wap_qiandao_config_Model { siteid = siteid, coin = coin, hangbiaoshi = hangbiaoshi, face = "f.gif", CoinIncrease = "1,2", ExperienceIncrease = "3,4", Sitename = "site" + coin, Greetings = "你好", DLLKEY = "key" };
		}

		private static long[] Column(DataSet ds, string name)
		{
			// Goes through ToString so the parse works whether the cell arrives as a number or as
			// text; a NULL cell becomes "" and makes long.Parse throw.
			return ds.Tables[0].Rows.Cast<DataRow>().Select(row => long.Parse(row[name].ToString())).ToArray();
		}

		[Fact]
		public void Add_ReturnsNewID_AndGetModelReadsTheRow()
		{
			wap_qiandao_config_Model model = Config(1, 100, 7);
			model.ALLCoinIncrease = 9;
			int id = _dal.Add(model);
			wap_qiandao_config_Model read = _dal.GetModel(id);
			Assert.Equal(id, read.ID);
			Assert.Equal(100, read.coin);
			Assert.Equal(9, read.ALLCoinIncrease);
			Assert.Equal("你好", read.Greetings);
			Assert.Equal(7, read.hangbiaoshi);
			// A second Add must get a different ID, so IDs come from the database rather than from
			// a fixed value.
			Assert.NotEqual(id, _dal.Add(Config(1, 101, 8)));
		}

		[Fact]
		public void Update_ChangesEveryColumn()
		{
			wap_qiandao_config_Model model = Config(2, 200, 1);
			model.ID = _dal.Add(model);
			wap_qiandao_config_Model changed = Config(2, 201, 2);
			changed.ID = model.ID;
			changed.experience = 5;
			changed.Sitename = "changed";
			changed.DLLKEY = "k2";
			_dal.Update(changed);
			wap_qiandao_config_Model read = _dal.GetModel(model.ID);
			// One array covers every changed column in a single assertion, including hangbiaoshi,
			// which Config set to 2.
			Assert.Equal(new object[] { 201L, 5L, "changed", "k2", 2L }, new object[] { read.coin, read.experience, read.Sitename, read.DLLKEY, read.hangbiaoshi });
		}

		[Fact]
		public void Delete_RemovesTheRow_AndGetModelThenGivesNull()
		{
			int id = _dal.Add(Config(3, 300, 1));
			int other = _dal.Add(Config(3, 301, 1));
			_dal.Delete(id);
			Assert.Null(_dal.GetModel(id));
			// Another row with the same siteid survives, so Delete removes by ID only.
			Assert.NotNull(_dal.GetModel(other));
		}

		[Fact]
		public void GetListCount_And_GetList_KeepToTheCondition()
		{
			_dal.Add(Config(4, 400, 1));
			_dal.Add(Config(4, 401, 1));
			_dal.Add(Config(4, 402, 1));
			Assert.Equal(2, _dal.GetListCount("siteid=4 and coin>400"));
			// Sorted before comparing, because GetList with a condition alone gives no order.
			Assert.Equal(new long[] { 401, 402 }, Column(_dal.GetList("siteid=4 and coin>400"), "coin").OrderBy(c => c));
		}

		[Fact]
		public void EmptyCondition_MeansAllRows()
		{
			_dal.Add(Config(5, 500, 1));
			// A blank condition counts every row, including those from other tests, so the test
			// checks against the count without siteid 5 rather than a fixed number.
			int all = _dal.GetListCount(" ");
			Assert.True(all > _dal.GetListCount("siteid<>5"));
			Assert.Equal(all, _dal.GetList("").Tables[0].Rows.Count);
			// A top count of 0 with an empty order also returns every row.
			Assert.Equal(all, _dal.GetList(0, "", "").Tables[0].Rows.Count);
		}

		[Fact]
		public void GetListTop_GivesTheFirstRowsInOrder()
		{
			_dal.Add(Config(6, 601, 1));
			_dal.Add(Config(6, 603, 1));
			_dal.Add(Config(6, 602, 1));
			// The coins go in as 601, 603, 602, so insertion order differs from coin order; the
			// top 2 by coin desc must be 603 then 602.
			Assert.Equal(new long[] { 603, 602 }, Column(_dal.GetList(2, "siteid=6", "coin desc"), "coin"));
		}

		[Fact]
		public void GetRecordByPage_PagesByHangbiaoshiInBothOrders()
		{
			_dal.Add(Config(7, 700, 2));
			_dal.Add(Config(7, 701, 3));
			_dal.Add(Config(7, 702, 1));
			// The hangbiaoshi values are 2, 3, 1. With page size 2, page 1 ascending gives 1, 2
			// and order type 1 gives 3, 2. Page 2 ascending holds the remaining 3.
			Assert.Equal(new long[] { 1, 2 }, Column(_dal.GetList(2, 1, 0, "siteid=7"), "hangbiaoshi"));
			Assert.Equal(new long[] { 3, 2 }, Column(_dal.GetList(2, 1, 1, "siteid=7"), "hangbiaoshi"));
			Assert.Equal(new long[] { 3 }, Column(_dal.GetList(2, 2, 0, "siteid=7"), "hangbiaoshi"));
		}

		[Fact]
		public void GetRecordByPageOrder_GivesThePageOfTheChosenColumns()
		{
			_dal.Add(Config(8, 801, 1));
			_dal.Add(Config(8, 803, 1));
			_dal.Add(Config(8, 802, 1));
			// With page size 2 and page 1, ordering by coin descending gives 803 and 802, and page
			// 2 holds the remaining 801.
			DataSet page = _dal.GetList(2, 1, "siteid=8", "coin,Sitename", "coin", 3, 1);
			Assert.Equal(new[] { "coin", "Sitename" }, page.Tables[0].Columns.Cast<DataColumn>().Select(c => c.ColumnName));
			Assert.Equal(new long[] { 803, 802 }, Column(page, "coin"));
			Assert.Equal(new long[] { 801 }, Column(_dal.GetList(2, 2, "siteid=8", "coin,Sitename", "coin", 3, 1), "coin"));
		}

		[Fact]
		public void ConditionTheDatabaseRefuses_EndsInSqlException()
		{
			// The database rejects the unknown column, and the error comes back through the DAL as
			// a SqlException.
			Assert.Throws<SqlException>(() => _dal.GetList("nosuchcolumn=1"));
		}
	}
}
