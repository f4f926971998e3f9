/*
 * Two xUnit facts drive a recording subclass through sequences of Init, Release and Dispose and
 * compare its whole log, in order, with the expected entries. Any extra, missing or reordered hook
 * call fails them.
 */
using System.Collections.Generic;
using Xunit;

namespace EnChartPresentation.Tests
{
    /// <summary>
    /// HandlerBase's rules, which every mouse handler rests on, through a handler that records
    /// when it attaches to and detaches from a source.
    /// </summary>
    public class HandlerBaseTests
    {
        private sealed class RecordingHandler : HandlerBase
        {
            public readonly List<string> Calls = new List<string>();

            protected override void OnInit(object source)
            {
                Calls.Add("init " + source);
            }

            protected override void OnRelease(object source)
            {
                Calls.Add("release " + source);
            }
        }

        [Fact]
        public void InitAttachesEachSourceOnceUntilItIsReleased()
        {
            var handler = new RecordingHandler();

            // The expected log has no entry for a null source, so OnInit must not run for it.
            handler.Init(null);
            handler.Init("chart");
            // A repeated Init with an already attached source must not call OnInit again.
            handler.Init("chart");
            handler.Release("chart");
            handler.Init("chart");

            Assert.Equal(new[] { "init chart", "release chart", "init chart" }, handler.Calls);
        }

        [Fact]
        public void DisposeReleasesEachSourceThenNeitherInitsNorReleases()
        {
            var handler = new RecordingHandler();
            handler.Init("chart");
            handler.Init("map");

            // Dispose must release sources in the order they were attached, and the later Release
            // and Init calls must add nothing.
            handler.Dispose();
            handler.Release("chart");
            handler.Init("other");

            Assert.Equal(new[] { "init chart", "init map", "release chart", "release map" }, handler.Calls);
        }
    }
}
