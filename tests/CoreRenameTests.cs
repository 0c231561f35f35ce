using MovieRenamer.Core.Configuration;
using MovieRenamer.Core.Models;
using MovieRenamer.Core.Services;
using Xunit;

namespace MovieRenamer.Tests
{
    public class CoreRenameTests
    {
        [Fact]
        public void Smoke() => Assert.True(true);
    }
}
