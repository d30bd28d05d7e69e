using System;
using System.IO;
using System.Linq;
using Xunit;

public class MenuTests
{
	[Fact]
	public void Tmp()
	{
		string dir = InProcessGame.WriteProfile(p => { p.tutoDone(); p.setItemBougth(true, 0); });
		File.WriteAllText("/tmp/tutodir", dir);
	}
}
