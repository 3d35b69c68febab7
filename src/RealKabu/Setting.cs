/*
 * Holds the Kabu list in a BindingList so bound controls are notified of changes; assigning Data
 * replaces the whole list.
 */
using System.Runtime.Serialization;
using System.ComponentModel;

namespace RealKabu
{
	//株データのリストを保持するクラスです。
	public class Setting
	{
		//株データへの参照を保持するリスト。
		BindingList<Kabu> data = new BindingList<Kabu>();
		
		public Setting()
		{
		}
		//株クラスのリストに対するプロパティ
		[DataMember(Order = 0, Name = "Kabus")]
		public BindingList<Kabu> Data
		{
			get	{ return data;	}
			set	{ data = value;	}
		}
	}
}
