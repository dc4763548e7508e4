/*
 * Reads a CSV text resource once into a list of T rows and hands out copies of that list;
 * TextAsset wraps Unity's asset so a missing resource throws and the asset can be released after
 * parsing.
 */
using System;
using System.Collections.Generic;


public class SpecLoader<T> where T : new()
{
	List<T> list = new List<T> ();

	public SpecLoader (string specPath)
	{
		var textAsset = TextAsset.Load (specPath);

		// Bytes are parsed here, before UnloadAsset below releases the asset.
		var csv = new CSVReader<T> (specPath, textAsset.bytes);

		list.AddRange (csv.ReadCSV ());

		// データは使わないから、メモリ節約のために破棄する
		textAsset.UnloadAsset ();
	}

	/// <summary>
	/// SpecListを新規作成して返す. リストのリストで問題ないので、本当の意味でのDeepCopyではない。
	/// </summary>
	/// <returns>The all spec list.</returns>
	public List<T> GetAllSpecList ()
	{
		// New list, same row objects, so changes callers make to rows are shared.
		return new List<T> (list);
	}
}

public class TextAsset{
	UnityEngine.TextAsset textAsset;
	public TextAsset(UnityEngine.TextAsset asset)
	{
		this.textAsset = asset;
	}
	public string text{
		get{return textAsset.text;}
	}
	public byte[] bytes{
		get{return textAsset.bytes;}
	}

	public static TextAsset Load( string path){
		UnityEngine.TextAsset ta = null;
		ta = (UnityEngine.TextAsset) UnityEngine.Resources.Load(path, typeof(UnityEngine.TextAsset));
			if (ta != null) {
				return new TextAsset (ta);
			} else {
			throw new Exception ("Can't read TextAsset File:"+path);
			}
	}

	public void UnloadAsset(){
		UnityEngine.Resources.UnloadAsset (this.textAsset);
	}
}
