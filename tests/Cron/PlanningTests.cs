using System;
using norroZo.Utilitaire;
using Xunit;

namespace Tests.Cron
{
    /// <summary>The schedule rules of CronTache: the next execution after a date, and whether a task falls due between two dates.</summary>
    public class PlanningTests
    {
        [Theory]
        // Minutes 0,30 past the last one of the hour: the first listed minute of the next hour.
        [InlineData("0,30 * * * * *", "2026-12-13 10:37:45", "2026-12-13 11:00")]
        // Hours 6,22: a later hour of the day starts at its first listed minute.
        [InlineData("0,30 6,22 * * * *", "2026-12-13 10:38:00", "2026-12-13 22:00")]
        // Mondays at 06:00 (weekday 0 is Sunday), from a Sunday.
        [InlineData("0 6 * * * 1", "2026-12-13 11:00:00", "2026-12-14 06:00")]
        // The 31st of February never comes: the search gives up on the 2000 sentinel.
        [InlineData("0 0 31 2 * *", "2026-12-13 11:00:00", "2000-01-01 00:00")]
        // Every listed year has passed: the sentinel too.
        [InlineData("0 0 * * 2020 *", "2026-12-13 11:00:00", "2000-01-01 00:00")]
        public void NextExecution(string Planning, string Depuis, string Attendu)
        {
            CronTache t = new CronTache();
            t.SetDateString(Planning);
            Assert.Equal(Planning, t.GetDateString());
            Assert.Equal(DateTime.Parse(Attendu), t.GetNextExecution(DateTime.Parse(Depuis)));
        }

        [Fact]
        public void DueBetweenTwoDatesExcludesTheStart()
        {
            CronTache t = new CronTache();
            // Every day at midnight.
            t.SetDateString("0 0 * * * *");
            Assert.True(t.NeedExecute(DateTime.Parse("2026-12-12 23:00"), DateTime.Parse("2026-12-13 00:30")));
            Assert.False(t.NeedExecute(DateTime.Parse("2026-12-13 00:00"), DateTime.Parse("2026-12-13 23:59")));
            Assert.True(t.NeedExecute(DateTime.Parse("2026-12-13 00:00")));
            Assert.False(t.NeedExecute(DateTime.Parse("2026-12-13 00:01")));
        }
    }
}
