/*
 * Holds user settings as a property bag: twelve link templates, a timer, window and tab layout,
 * connection limit and display flags, each marked for data-contract serialization with a declared
 * default. Nested structs group window size, position and per-tab column widths; as value types,
 * each read of them returns a copy. DefaultValue is metadata only and assigns nothing, so a new
 * instance holds null, 0 or false until other code applies those values. No file is read or
 * written here.
 */
using System.Runtime.Serialization.Json;
using System.ComponentModel;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace User
{
	public class Settings
	{
		#region URL各種
		/// <summary>
		/// Defaults either end in an open query parameter such as code=, where a value can be
		/// appended, or hold the literal XXXX inside the path.
		/// </summary>
		[DataMember, DefaultValue("http://stocks.finance.yahoo.co.jp/stocks/detail/?code=")]
		public string Url { get; set; }
		[DataMember, DefaultValue("http://kabutan.jp/stock/?code=")]
		public string Url2 { get; set; }
		[DataMember, DefaultValue("http://www.kabudragon.com/%8a%94%89%bf/")]
		public string Url3 { get; set; }
		[DataMember, DefaultValue("http://www.jsf.co.jp/de/stock/data.php?target=balance&div=%93%8C%8F%D8&code=")]
		public string Url4 { get; set; }
		[DataMember, DefaultValue("http://www.your-alert-service.com/shortselling/XXXX.html")]
		public string Url5 { get; set; }
		[DataMember, DefaultValue("https://www.google.co.jp/search?hl=ja&gl=jp&tbm=nws&q=")]
		public string Url6 { get; set; }
		[DataMember, DefaultValue("http://www.nikkei.com/markets/company/index.aspx?scode=")]
		public string Url7 { get; set; }
		[DataMember, DefaultValue("http://jp.reuters.com/investing/quotes/quote?symbol=")]
		public string Url8 { get; set; }
		[DataMember, DefaultValue("http://minkabu.jp/stock/XXXX/research?top=true")]
		public string Url9 { get; set; }
		[DataMember, DefaultValue("http://www.kabupro.jp/code/XXXX.htm")]
		public string Url10 { get; set; }
		[DataMember, DefaultValue("http://realtime.search.yahoo.co.jp/search?p=XXXX&ei=UTF-8")]
		public string Url11 { get; set; }
		[DataMember, DefaultValue("http://jp.kabumap.com/servlets/kabumap/Action?SRC=basic/top/base&codetext=")]
		public string Url12 { get; set; }
		#endregion

		[DataMember, DefaultValue(10)]
		public int Timer { get; set; }
		[DataMember, DefaultValue(0)]
		public int LastTabIndex { get; set; }
		
		/// <summary>
		/// Dimensions is a struct, so Size.W cannot be assigned in place; replace the whole value,
		/// e.g. Size = new Dimensions { W = 800, H = 600 }.
		/// </summary>
		[DataMember]
		public Dimensions Size { get; set; }
		[DataMember]
		public Dimensions SubSize { get; set; }
		[DataMember]
		public Location Locate { get; set; }
		/// <summary>
		/// Has no initializer, so it is null until assigned or deserialized; its TabInfo entries
		/// are copies, so an edited entry must be written back as TabInf[i].
		/// </summary>
		[DataMember]
		public List<TabInfo> TabInf { get; set; }

		[DataMember, DefaultValue(true)]
		public bool ShowTask { get; set; }
		[DataMember, DefaultValue(2)]
		public int ConnectLimit { get; set; }

		[DataMember, DefaultValue(100)]
		public int Opacity { get; set; }
		[DataMember, DefaultValue(false)]
		public bool TopMost { get; set; }
		[DataMember, DefaultValue(false)]
		public bool Background { get; set; }



		public struct Dimensions
		{
			public int W { get; set; }
			public int H { get; set; }
		}
		public struct Location
		{
			public int X { get; set; }
			public int Y { get; set; }
		}

		public struct TabInfo
		{
			public string CtlName { get; set; }
			public string PrivateName { get; set; }
			public int Index { get; set; }
			/// <summary>
			/// Changing one column width means building a new ColumeWidth, putting it in a new
			/// TabInfo and storing that back in the list.
			/// </summary>
			public ColumeWidth ColumeW { get; set; }
		}

		/// <summary>
		/// One int width per list column, named after the column; every width is 0 in a new value.
		/// </summary>
		public struct ColumeWidth
		{
			public int コード { get; set; }
			public int 銘柄 { get; set; }
			public int 市場 { get; set; }
			public int 時刻 { get; set; }
			public int 気配 { get; set; }
			public int 現在値 { get; set; }	
			public int 前日比 { get; set; }	
			public int 始値 { get; set; }
			public int 高値 { get; set; }		
			public int 安値 { get; set; }		
			public int 前日値 { get; set; }	
			public int 出来高 { get; set; }
			public int 売買代金 { get; set; }	
			public int 年初来高値 { get; set; }	
			public int 年初来安値 { get; set; }
			public int 貸借取引申込日 { get; set; }
			public int 融資残高 { get; set; }	
			public int 貸株残高 { get; set; }
			public int 貸借倍率 { get; set; }
			public int 逆日歩 { get; set; }			
		}

	}
}
