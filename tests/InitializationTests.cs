/*
 * Checks that constructing Initialization makes Assembly.Load look beside the add-in's own
 * assembly for NetOffice 1.6 names, while other versions keep their own name.
 */
using System;
using System.IO;
using System.Reflection;
using Xunit;

namespace Metrics.Tests
{
    public class InitializationTests
    {
        [Fact]
        public void NetOfficeAssembliesResolveFromTheAddInFolder()
        {
            new Initialization();
            string folder = Path.GetDirectoryName(typeof(Initialization).Assembly.Location);

            // The exception's FileName shows where the load looked: VBIDEApi.dll in the add-in
            // folder for the mapped 1.6 name.
            var mapped = Assert.Throws<FileNotFoundException>(() => Assembly.Load("VBIDEApi, Version=1.6.0.0, Culture=neutral, PublicKeyToken=931cec8882205047"));
            Assert.Equal(Path.Combine(folder, "VBIDEApi.dll"), mapped.FileName);

            string other = "VBIDEApi, Version=1.5.0.0, Culture=neutral, PublicKeyToken=931cec8882205047";
            var unmapped = Assert.Throws<FileNotFoundException>(() => Assembly.Load(other));
            Assert.Equal(other, unmapped.FileName);
        }
    }
}
