namespace whitefate {
using System;
using System.Collections;
using System.IO;
using System.Text;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;

[Serializable()]
 public class whitefate
{
	private Hashtable elementHas = new Hashtable();
	private DateTime NowTime;
	private bool LOGMODE;

	/**
	* テキストファイルとログの "sjis" を使えるようにします<br>
	* 
	*/
	static whitefate()
	{
		// Without this provider, Encoding.GetEncoding("sjis") throws on .NET Core. outputStream
		// would then always return false and inputStream would always return null.
		Encoding.RegisterProvider(CodePagesEncodingProvider.Instance);
	}

	/**
	* コンストラクタ<br>
	* 
	* @param LogMode
	*/
	public whitefate(bool LogMode)
	{
		LOGMODE = LogMode;
	}


	/**
	* コンストラクタ<br>
	* 
	* @param hs
	*/
	public whitefate(Hashtable hs)
	{
		LOGMODE = false;
		// The caller's Hashtable is kept by reference, so changes made through either side are
		// seen by both.
		elementHas = hs;
	}


	/**
	* コンストラクタ<br>
	* 
	*/
	public whitefate()
	{
		LOGMODE = false;
	}


	/**
	* trueの場合、データの登録、取得が詳細に表示されます<br>
	* 
	* @param LogMode
	*/
	public virtual void set_logMode(bool LogMode)
	{
		LOGMODE = LogMode;
	}



	public virtual void binaryLoadOrSave(String type, String fn)
	{
		// The type match is case-sensitive. Any value other than "LOAD" or "SAVE" does nothing but
		// still logs completion.
		if (String.Equals(type, "LOAD"))
		{

			// On a failed read the file is copied to fn + "_err", overwriting any earlier copy.
			// elementHas keeps its current contents.
			if (get_inputBinary(fn).ToString().StartsWith("ERR"))
			{
				File.Copy(fn, fn + "_err", true);
				printOutMsg("データの " + type + " がエラー終了しました。 File: " + fn);
				return;
			}
			else
			{
				elementHas = (Hashtable) get_inputBinary(fn);
			}

		} // if(String.Equals(type, "LOAD") )
		else if (String.Equals(type, "SAVE"))
		{
			set_outputBinary(fn, elementHas);
		}

		printOutMsg("データの " + type + " が完了しました。 File: " + fn);

	}




	/// <summary>
	/// File.Create overwrites an existing file at fn.
	/// </summary>
	private void set_outputBinary(string fn, Hashtable hs)
	{

		//書き込むファイルを開く
		using System.IO.Stream stWrite = System.IO.File.Create(fn);
		//BinaryFormatterの作成
		System.Runtime.Serialization.Formatters.Binary.BinaryFormatter bfWrite =
				new System.Runtime.Serialization.Formatters.Binary.BinaryFormatter();

		//シリアル化して書き込む
		bfWrite.Serialize(stWrite, hs);
		//閉じる
		stWrite.Close();
		printOutMsg("データのシリアライズが完了しました。 File:" + fn);

	}


	private Object get_inputBinary(string fn)
	{
		object retO = new object();

		try
		{

			//読み込むファイルを開く
			using System.IO.Stream stRead = System.IO.File.OpenRead(fn);
			//BinaryFormatterの作成
			System.Runtime.Serialization.Formatters.Binary.BinaryFormatter bfRead =
				new System.Runtime.Serialization.Formatters.Binary.BinaryFormatter();
			//Hashtable 以外の型は作らない
			bfRead.Binder = new HashtableBinder();

			//逆シリアル化して読み込む
			retO = bfRead.Deserialize(stRead);
			//閉じる
			stRead.Close();
			printOutMsg("データのデシリアライズが完了しました。 File:" + fn);

		}
		catch (SerializationException ex)
		{
			// Only SerializationException becomes "ERR". A missing file or other I/O errors reach
			// the caller.
			retO = "ERR";
		}

		return retO;
	}




	/**
	* 管理Hashにパラメータを登録します<br>
	* bool set_param("キー", "値", 上書き)<br>
	* 
	* @param Key is Object
	* @param Val
	* @param ovw
	*/
	public virtual bool set_param(Object Key, Object Val, bool ovw)
	{
		bool rts = false;


		// A null key throws here, since Hashtable rejects null keys.
		if (elementHas.ContainsKey(Key) == true)
		{
			if (ovw)
			{
				elementHas[Key] = Val;
				rts = true;
				printOutMsg("指定されたキーは存在します: " + Key + " 新しいデータで上書きしました: " + Val);
			}
			else
			{
				printOutMsg("指定されたキーは存在します: " + Key + " データの登録は中止しました。");
			}

		}
		else
		{
			elementHas.Add(Key, Val);
			rts = true;
			printOutMsg("指定されたキーを登録しました Key: " + Key + " Value: " + Val);
		} // if (elementHas.ContainsKey(Key))

		return rts;

	} // public bool set_param(Object Key, Object Val, bool ovw)




	/**
	* 管理Hashからパラメータを取得します<br>
	* String get_stringParam("キー")<br>
	* 
	* @param Key is Object
	* @return returnValue is String
	*/
	public virtual String get_stringParam(Object Key)
	{
		String returnValue = getData(Key).ToString();

		return returnValue;
	}


	/**
	* 管理Hashからパラメータを取得します<br>
	* boolean get_booleanParam("キー")<br>
	* 
	* @param Key is Object
	* @return returnValue is boolean
	*/
	public virtual bool get_booleanParam(Object Key)
	{
		String text = getData(Key).ToString();
		// Only "true" or "false" in any letter case parses. Other text throws FormatException.
		bool returnValue = (text == "") ? false : bool.Parse(text);

		return returnValue;
	}


	/**
	* 管理Hashからパラメータを取得します<br>
	* Object get_objectParam("キー")<br>
	* 
	* @param Key is Object
	* @return returnValue is Object
	*/
	public virtual Object get_objectParam(Object Key)
	{
		return getData(Key);
	}


	/**
	* 管理Hashからパラメータを取得します<br>
	* int get_intParam("キー")<br>
	* 
	* @param Key is Object
	* @return returnValue is int
	*/
	public virtual int get_intParam(Object Key)
	{
		String text = getData(Key).ToString();
		// Non-numeric text or a value outside the int range throws.
		int returnValue = (text == "") ? 0 : int.Parse(text);

		return returnValue;
	}


	private Object getData(Object Key)
	{
		// A missing key returns "", so the typed getters give "", 0 and false.
		Object returnValue = "";

		if (elementHas.ContainsKey(Key) == true)
		{
			returnValue = elementHas[Key];
			printOutMsg("指定キーのデータを取得しました Key: " + Key + " Value: " + returnValue);
		}
		else
		{
			printOutMsg("指定キーは存在しません Key: " + Key);
		} // if (elementHas.ContainsKey(Key))


		return returnValue;

	}


	private void printOutMsg(String msg)
	{
		if(LOGMODE == true){
			// Each line is appended to detail.log in the working directory. A failed write is
			// ignored.
			NowTime = DateTime.Now;
			String outMsg = NowTime + " : " + msg;
			outputStream("detail.log", outMsg, true);
		}
	}



	/**
	* テキストデータ出力<br>
	* @param fn
	* @param p
	* @param apd
	* @return
	*/
	public virtual bool outputStream(String fn, String p, bool apd)
	{
		try
		{
			StreamWriter Sw = new StreamWriter(fn, apd,Encoding.GetEncoding("sjis"));
			Sw.WriteLine(p);
			Sw.Close();

			return true;
		} // try

		catch (Exception e)
		{
			return false;
		}
	}
	
	
	
	/**
	* テキストデータ入力<br>
	* @param fn
	* @return
	*/
	public virtual String inputStream(String fn)
	{
		try
		{
			StreamReader Sr = new StreamReader(fn, Encoding.GetEncoding("sjis"));
			String text = Sr.ReadToEnd();
			Sr.Close();
			
			return text;
		} // try

		catch (Exception e)
		{
			return null;
		}
	}
	
	
	
	
	public virtual Boolean hashContainsKey(string Key)
	{
		// Keys are compared by type as well, so a key stored as int 1 does not match "1".
		return elementHas.ContainsKey(Key);
	}
	
	public virtual String get_HashtableList()
	{
		// Hashtable order is not insertion order.
		IDictionaryEnumerator	de = elementHas.GetEnumerator();
		String retText = "";
		while(de.MoveNext())
		{
			retText += "Key = " + de.Key + ", Value = " + de.Value + "\n";
    	}
    	
    	return retText;
	}
	
	
	
	
	public virtual Boolean hashDleteKey(string Key)
	{
		return whDeleteKey(Key);
	} // public Boolean hashDleteKey(string Key)
	
	
	
	private Boolean whDeleteKey(string Key)
	{
		bool rts = false;
 
		if(elementHas.ContainsKey(Key))
		{
		   elementHas.Remove(Key);
		   rts = true;
			printOutMsg("指定されたキーを削除しました Key: " + Key);
		}else{
			printOutMsg("指定されたキーは存在しませんでした。 " + Key + " Key の削除は中止しました。");
		}
		return rts;
	} // private Boolean whDeleteKey(string Key)


	/**
	* 読み込むファイルの型を Hashtable だけに限ります<br>
	* 値の文字列、数値、bool などは型名なしで読まれます<br>
	* 
	*/
	private class HashtableBinder : SerializationBinder
	{
		public override Type BindToType(String assemblyName, String typeName)
		{
			// Only the Hashtable type name is accepted. Any other name throws, and get_inputBinary
			// turns that into the "ERR" result.
			if (String.Equals(typeName, typeof(Hashtable).FullName))
			{
				return typeof(Hashtable);
			}
			throw new SerializationException("読み込めない型です: " + typeName);
		}
	}
 

} // public class whitefate

}
