/*
 * Unit tests for the whitefate key/value table. They cover overwrite rules, typed reads, listing
 * and deleting keys, and a binary save and load round trip.
 */
using System;
using System.Collections;
using System.IO;
using Xunit;

public class ParamTests
{
	[Fact]
	public void Register_refuses_an_existing_key_unless_overwrite()
	{
		whitefate.whitefate wf = new whitefate.whitefate();
		Assert.True(wf.set_param("k", "a", false));
		Assert.False(wf.set_param("k", "b", false));
		// The refused write leaves the first value in place.
		Assert.Equal("a", wf.get_stringParam("k"));
		Assert.True(wf.set_param("k", "c", true));
		Assert.Equal("c", wf.get_stringParam("k"));
	}

	[Fact]
	public void Typed_reads_go_through_the_table_handed_in()
	{
		Hashtable hs = new Hashtable();
		hs["n"] = "42";
		// The instance works on the table handed in, so its writes show up in hs. Its typed reads
		// also parse what hs holds: the string "42" comes back as the int 42.
		whitefate.whitefate wf = new whitefate.whitefate(hs);
		wf.set_param("b", true, false);
		Assert.True(hs.ContainsKey("b"));
		Assert.Equal(42, wf.get_intParam("n"));
		Assert.True(wf.get_booleanParam("b"));
		Assert.Equal(true, wf.get_objectParam("b"));
		// A missing key reads as an empty string, not null.
		Assert.Equal("", wf.get_stringParam("missing"));
	}

	[Fact]
	public void Keys_are_listed_found_and_deleted()
	{
		whitefate.whitefate wf = new whitefate.whitefate();
		wf.set_param("a", 1, false);
		wf.set_param("b", "x", false);
		String list = wf.get_HashtableList();
		Assert.Contains("Key = a, Value = 1\n", list);
		Assert.Contains("Key = b, Value = x\n", list);
		// Each entry is one line ending in \n, so two keys give exactly two non-empty lines.
		Assert.Equal(2, list.Split('\n', StringSplitOptions.RemoveEmptyEntries).Length);
		Assert.True(wf.hashContainsKey("a"));
		Assert.True(wf.hashDleteKey("a"));
		Assert.False(wf.hashContainsKey("a"));
		// Deleting a key that is already gone returns false.
		Assert.False(wf.hashDleteKey("a"));
	}

	[Fact]
	public void Save_then_load_gives_the_same_entries_and_a_bad_file_is_kept_aside()
	{
		String fn = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".bin");
		whitefate.whitefate wf = new whitefate.whitefate();
		wf.set_param("s", "v", false);
		wf.set_param("i", 7, false);
		wf.binaryLoadOrSave("SAVE", fn);

		whitefate.whitefate loaded = new whitefate.whitefate();
		loaded.binaryLoadOrSave("LOAD", fn);
		Assert.Equal("v", loaded.get_stringParam("s"));
		// The value comes back as the boxed int 7, so its type survives the round trip.
		Assert.Equal(7, loaded.get_objectParam("i"));

		wf.set_param("m", new Version(1, 2), false);
		wf.binaryLoadOrSave("SAVE", fn);
		loaded.binaryLoadOrSave("LOAD", fn);
		// Once a Version value is in the table, the test expects the reloaded instance to have no
		// m entry.
		Assert.False(loaded.hashContainsKey("m"));

		File.WriteAllText(fn, "not a table");
		loaded.binaryLoadOrSave("LOAD", fn);
		// Loading a file that is not a saved table leaves the entries already loaded unchanged.
		Assert.Equal("v", loaded.get_stringParam("s"));
		// The unreadable file's content is kept aside under the same name with _err appended.
		Assert.Equal("not a table", File.ReadAllText(fn + "_err"));
	}
}
