/*
 * Defines one stock entry as a data-contract struct. Each property's DataMember name and order fix
 * the element name and position used when it is serialized, with quote text kept as strings and
 * price and volume figures as decimals.
 */
using System.Runtime.Serialization;
using System.ComponentModel;

namespace RealKabu
{
	//一つ一つの株銘柄を表わす構造体です。
	[DataContract(Name = "Kabu")]
	public struct Kabu
	{
		/// <summary>
		/// Kabu is a value type, so an element read from a list is a copy, and changes must be
		/// written back to the list to take effect.
		/// </summary>
		[DataMember(Order = 0, Name = "コード")]
			public string コード{get;set;}
		[DataMember(Order = 1, Name = "銘柄")]
			public string 銘柄{get;set;}
		[DataMember(Order = 2, Name = "市場")]
			public string 市場{get;set;}
		[DataMember(Order = 3, Name = "時刻")]
			public string 時刻{get;set;}
		[DataMember(Order = 4, Name = "気配")]
			public string 気配{get;set;}
		[DataMember(Order = 5, Name = "現在値")]
			public string 現在値{get;set;}
		[DataMember(Order = 6, Name = "前日比")]
			public string 前日比{get;set;}
		[DataMember(Order = 7, Name = "始値")]
			public decimal 始値{get;set;}
		[DataMember(Order = 8, Name = "高値")]
			public decimal 高値{get;set;}
		[DataMember(Order = 9, Name = "安値")]
			public decimal 安値{get;set;}
		[DataMember(Order = 10, Name = "前日値")]
			public decimal 前日値{get;set;}
		[DataMember(Order = 11, Name = "出来高")]
			public decimal 出来高{get;set;}
		[DataMember(Order = 12, Name = "売買代金")]
			public decimal 売買代金{get;set;}
		[DataMember(Order = 13, Name = "年初来高値")]
			public decimal 年初来高値{get;set;}
		[DataMember(Order = 14, Name = "年初来安値")]
			public decimal 年初来安値{get;set;}
		/// <summary>
		/// DefaultValue is component-model metadata only; it does not assign the property, which is
		/// null in a new struct.
		/// </summary>
		[DefaultValue("")]
		[DataMember(Order = 15, Name = "貸借取引申込日")]
			public string	貸借取引申込日{get;set;}
		[DataMember(Order = 16, Name = "融資残高")]
			public decimal 融資残高{get;set;}
		[DataMember(Order = 17, Name = "貸株残高")]
			public decimal 貸株残高{get;set;}
		[DataMember(Order = 18, Name = "貸借倍率")]
			public decimal 貸借倍率{get;set;}
		[DefaultValue("")]
		[DataMember(Order = 19, Name = "逆日歩")]
			public string 逆日歩{get;set;}
	}
}
