/*
 * Runs the whitefate parameter table through each feature in turn, printing every result. It
 * stores, overwrites and reads typed values, lists the keys and deletes one. It then saves the
 * table to a temporary binary file and loads it into a second, empty instance. Last, it writes and
 * reads back a text file. The instance is built with true, which turns on logging to detail.log,
 * and that log is printed at the end.
 */
using System;
using System.IO;

/**
* whitefate の使用例<br>
* 
*/
public class Program
{
	public static void Main()
	{
		// Clearing the log first means the log printed at the end holds only lines from this run.
		File.Delete("detail.log");
		whitefate.whitefate wf = new whitefate.whitefate(true);

		Console.WriteLine("set name: " + wf.set_param("name", "whitefate", false));
		Console.WriteLine("set count: " + wf.set_param("count", 3, false));
		Console.WriteLine("set debug: " + wf.set_param("debug", true, false));
		// The key already exists and overwrite is false, so this call is refused and "whitefate"
		// stays the stored name.
		Console.WriteLine("set name without overwrite: " + wf.set_param("name", "other", false));
		Console.WriteLine("set count with overwrite: " + wf.set_param("count", 5, true));

		Console.WriteLine("name = " + wf.get_stringParam("name"));
		Console.WriteLine("count = " + wf.get_intParam("count"));
		Console.WriteLine("debug = " + wf.get_booleanParam("debug"));
		Console.Write(wf.get_HashtableList());
		Console.WriteLine("delete debug: " + wf.hashDleteKey("debug") + ", contains debug: " + wf.hashContainsKey("debug"));

		String fn = Path.Combine(Path.GetTempPath(), "whitefate_example.bin");
		wf.binaryLoadOrSave("SAVE", fn);
		// This instance starts empty, so its listing shows only what came back from the file.
		whitefate.whitefate loaded = new whitefate.whitefate();
		loaded.binaryLoadOrSave("LOAD", fn);
		Console.WriteLine("loaded from " + fn + ":");
		Console.Write(loaded.get_HashtableList());

		wf.outputStream("note.txt", "日本語のメモ", false);
		// The note is written in Shift-JIS, so the Japanese text only matches if it is read back
		// with the same encoding.
		Console.Write("note.txt (Shift-JIS) read back: " + wf.inputStream("note.txt"));
		Console.WriteLine("detail.log:");
		Console.Write(wf.inputStream("detail.log"));
	}
}
