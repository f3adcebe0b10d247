/*
 * Checks that ECO_CUP comments can be added, changed and deleted in the test SQL Server database.
 * Each test writes through EcoCupComment's static Add, Mod and Del, then reads the result back in
 * one of two ways: through EcoCupComment.Get, or through a new EcoCupCommentsRead that loads every
 * comment and picks the one whose range holds the given points. The constructor points AGS's
 * shared connection manager and cache at the fixture's database. Dispose clears them and closes
 * all connections, so every test starts from the same state.
 */
using System;
using System.Linq;
using Torlafen.Kernel;
using Torlafen.Tests.SqlServer;
using Torlafen.UserReports;
using Xunit;

namespace Torlafen.Tests.UserReports
{
    /// <summary>
    /// ECO_CUP's comments (the texts its ranking shows for a rating's points) against the SQL
    /// stand-in loaded with db/: the program's state after login is set up as FormConnect and
    /// LoginUser leave it.
    /// </summary>
    public class EcoCupCommentsTests : IClassFixture<SqlServerFixture>, IDisposable
    {
        public EcoCupCommentsTests(SqlServerFixture sql)
        {
            AGS.SqlConnMgr.ConnectionString = sql.ConnectionString();
            // The cache connection is taken after the connection string is set, so it reaches the
            // fixture's database.
            AGS.CacheConn = AGS.SqlConnMgr.GetCacheConnection();
            AGS.CacheMgr = new SpecCacheMngr(AGS.CacheConn);
        }

        public void Dispose()
        {
            AGS.CacheMgr = null;
            AGS.CacheConn = null;
            AGS.SqlConnMgr.CloseAll();
        }

        /// <summary>
        /// A new reader is made on each call, so every lookup sees the table as the latest Add, Mod
        /// or Del left it, not a list loaded earlier.
        /// </summary>
        static string CommentFor(double points, EcoCupCommentsType type)
        {
            var reader = new EcoCupCommentsRead();
            Assert.True(reader.LoadAllComments());
            return reader.GetComment(points, type);
        }

        [Fact]
        public void CommentIsAddedChangedAndDeleted()
        {
            Assert.True(EcoCupComment.Add(new EcoCupComment(0, 0, 50, EcoCupCommentsType.Speed, "Too fast")));
            EcoCupComment stored = EcoCupComment.Get().Single(c => c.Comment == "Too fast");
            Assert.Equal("Too fast", CommentFor(20, EcoCupCommentsType.Speed));
            // 20 points lie in the range 0 to 50. 60 points lie beyond Max, so no comment matches
            // and the reader returns the empty string.
            Assert.Equal("", CommentFor(60, EcoCupCommentsType.Speed));

            stored.Max = 70;
            stored.Comment = "Mind the limits";
            Assert.True(EcoCupComment.Mod(stored));
            // With Max raised to 70, the same 60 points now fall inside the range.
            Assert.Equal("Mind the limits", CommentFor(60, EcoCupCommentsType.Speed));

            Assert.True(EcoCupComment.Del(stored.Id));
            Assert.DoesNotContain(EcoCupComment.Get(), c => c.Id == stored.Id);
            Assert.Equal("", CommentFor(60, EcoCupCommentsType.Speed));
        }

        [Fact]
        public void CommentWithReversedBoundsIsRefused()
        {
            // Here Min is 80 and Max is 10, so Add returns false and writes no row.
            Assert.False(EcoCupComment.Add(new EcoCupComment(0, 80, 10, EcoCupCommentsType.Turns, "Reversed")));
            Assert.DoesNotContain(EcoCupComment.Get(), c => c.Comment == "Reversed");
        }

        [Fact]
        public void CommentsAreReadEachTimeTheWindowOpens_MoreTimesThanThePoolHoldsConnections()
        {
            // The loop below reads the list twelve times in a row.
            Assert.True(EcoCupComment.Add(new EcoCupComment(0, 0, 30, EcoCupCommentsType.Turns, "Smooth turns")));
            // As the comments window does each time it opens (EcoCupCommentsForm.Init).
            for (int i = 0; i < 12; i++)
                Assert.Contains(EcoCupComment.Get(), c => c.Comment == "Smooth turns");
        }
    }
}
