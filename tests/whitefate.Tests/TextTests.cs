/*
 * Tests for Shift-JIS text files and for the timestamped detail.log written in log mode.
 */
using System;
using System.IO;
using Xunit;

public class TextTests
{
	[Fact]
	public void Text_files_are_written_appended_and_read_in_Shift_JIS()
	{
		String fn = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".txt");
		String nl = Environment.NewLine;
		whitefate.whitefate wf = new whitefate.whitefate();
		Assert.True(wf.outputStream(fn, "日本", false));
		// These four bytes are 日本 in Shift-JIS. Only they are compared because a newline follows
		// each write.
		Assert.Equal(new byte[] { 0x93, 0xFA, 0x96, 0x7B }, File.ReadAllBytes(fn)[..4]);
		Assert.True(wf.outputStream(fn, "語", true));
		Assert.Equal("日本" + nl + "語" + nl, wf.inputStream(fn));
		Assert.True(wf.outputStream(fn, "上書き", false));
		Assert.Equal("上書き" + nl, wf.inputStream(fn));
		// Reading a file that does not exist returns null.
		Assert.Null(wf.inputStream(fn + ".missing"));
	}
}

/** detail.log は作業ディレクトリに一つだけ: それを書くテストはこのクラスだけ */
public class LogTests
{
	[Fact]
	public void Log_mode_adds_a_timestamped_line_for_each_step()
	{
		whitefate.whitefate wf = new whitefate.whitefate(true);
		// The delete comes after the constructor, so the log holds only this test's steps.
		File.Delete("detail.log");
		wf.set_param("logkey", "v", false);
		wf.get_stringParam("logkey");
		wf.hashDleteKey("logkey");
		wf.set_logMode(false);
		wf.set_param("quiet", 1, false);

		String[] lines = wf.inputStream("detail.log").Split(Environment.NewLine, StringSplitOptions.RemoveEmptyEntries);
		// The set, get and delete of logkey each add one line. The set after set_logMode(false)
		// adds none.
		Assert.Equal(3, lines.Length);
		foreach (String line in lines)
		{
			// Each line starts with a timestamp followed by " : ".
			Assert.True(DateTime.TryParse(line.Substring(0, line.IndexOf(" : ")), out _));
			Assert.Contains("logkey", line);
		}
		Assert.EndsWith(" : 指定されたキーを登録しました Key: logkey Value: v", lines[0]);
	}
}
