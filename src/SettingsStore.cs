/*
 * Keeps one User.Settings object and moves it to and from an XML file with DataContractSerializer.
 * Load either applies defaults or replaces the object with the file's content, so callers should
 * call GetSettings after loading rather than keep an older reference. Save writes the current
 * object and then notifies Changed subscribers. The path must be set through the constructor or
 * SetFilePath before either call.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using System.ComponentModel;

using System.Xml;
using System.IO;

//Setting設定情報を、Xmlファイルから読む/書く
public sealed class SettingsStore
{
	private EventHandler event_;
	private User.Settings setting;
	private string path;
	public SettingsStore()
	{
		this.setting = new User.Settings();
	}

	public User.Settings GetSettings()
	{
		return this.setting;
	}
	public void SetSettings( User.Settings setting)
	{
		this.setting = setting;
	}

	public string GetFilePath()
	{
		return path;
	}

	public void SetFilePath( string path)
	{
		this.path = path;
	}
	public SettingsStore( string path)
	{
		this.SetFilePath( path);
		this.SetSettings( new User.Settings());
	}
	#region Changedイベント

	/// <summary>
	/// Builds a new combined delegate and publishes it with CompareExchange, retrying if another
	/// thread changed event_ in between, so concurrent adds are not lost.
	/// </summary>
	public void AddChanged( EventHandler handler)
	{
		EventHandler originalRef;
		EventHandler newRef;
		do
		{
			originalRef = event_;
			newRef = (EventHandler)Delegate.Combine( originalRef, handler);
		}
		while( (object)originalRef != (object)System.Threading.Interlocked.CompareExchange( ref event_, newRef, originalRef));
	}
	public void RemoveChanged( EventHandler eventhandler)
	{
		EventHandler originalRef;
		EventHandler newRef;
		do
		{
			originalRef = event_;
			newRef = (EventHandler)Delegate.Remove( originalRef, eventhandler);
		}
		while( (object)originalRef != (object)System.Threading.Interlocked.CompareExchange( ref event_, newRef, originalRef));
	}
	#endregion

	#region Changedイベントの発生
	//イベントハンドラ呼び出し
	protected void OnChanged( EventArgs e)
	{
		if( event_ != null)
		{
			event_( this, e);
		}
	}
	#endregion
	//xmlファイルから設定情報を読みます。
	public void Load()
	{
		//ファイルが。。。。。
		//	あったら：読みます
		//	なかったら：既定値で初期化します
		if( !File.Exists( this.GetFilePath()))
		{
			// With no file, each User.Settings property that carries a DefaultValueAttribute
			// receives that value; properties without one keep their current value.
			foreach( PropertyDescriptor property in TypeDescriptor.GetProperties( typeof( User.Settings)))
			{
			    var defVal = property.Attributes[typeof( DefaultValueAttribute)] as DefaultValueAttribute;
				if( defVal != null)
				{
					property.SetValue( this.GetSettings(), defVal.Value);
				}
			}
			// TabInf is assigned an empty list explicitly, because the defaults loop only covers
			// attribute values.
			this.GetSettings().TabInf = new List<User.Settings.TabInfo>();
			return;
		}
		//Xmlシリアライザを使い、
		//オプションオブジェクトを復元します
		FileStream fs = new FileStream( this.GetFilePath(), FileMode.Open);
		using( fs)
		{
			//Xmlシリアライザオブジェクトを作成する
			DataContractSerializer serializerRestore = new DataContractSerializer( typeof( User.Settings));
			
			this.SetSettings( (User.Settings)serializerRestore.ReadObject( fs));
		}
	}
	//Xmlファイルに設定情報を格納
	//保存に失敗したら例外が発生する。
	public void Save()
	{
		//保存先のファイルを開く
		FileStream fs = new FileStream( this.GetFilePath(),
				FileMode.Create);
		// Create overwrites any existing file; if serialization throws, the exception propagates
		// and Changed is not raised.
		using( fs)
		{
		    //シリアライズオブジェクトを作る
		    var ws = new XmlWriterSettings() { Indent = true};
		    using( var xmlWrite = XmlWriter.Create( fs, ws))
		    {
			    var serializer = new DataContractSerializer( typeof( User.Settings));
			    serializer.WriteObject( xmlWrite, this.GetSettings());
		    }
		}
		this.OnChanged( EventArgs.Empty);
	}
}
