/*
 * Checks two shared utilities. The first is that a ref argument raised through EventManager's
 * knife-target event is seen and changed by each handler in turn. The second is that fgCSVReader
 * splits text into lines of values following CSV quoting.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

public class FoundationTests
{
    [Fact]
    public void EventManagerPassesRefValueThroughHandlersBackToRaiser()
    {
        Engine.Reset();
        int seen = 0;
        // Handlers run in the order they were added: the doubler turns 10 into 20, the reader then
        // sees 20, and the raiser gets 20 back.
        EventManager.OnGameEventWhithParams doubler = (ref int points) => points *= 2;
        EventManager.OnGameEventWhithParams reader = (ref int points) => seen = points;
        EventManager.onKnifeTarget += doubler;
        EventManager.onKnifeTarget += reader;
        try
        {
            int points = 10;
            EventManager.KnifeTarget(ref points);
            Assert.Equal(20, seen);
            Assert.Equal(20, points);
        }
        finally
        {
            // The handlers are removed in finally because the event is static and would otherwise
            // still fire in later tests.
            EventManager.onKnifeTarget -= doubler;
            EventManager.onKnifeTarget -= reader;
        }
    }

    private static List<string[]> Read(string text)
    {
        List<string[]> lines = new List<string[]>();
        // The line index is ignored; ToArray copies each line's values as they stand when the
        // callback runs.
        fgCSVReader.LoadFromString(text, (index, line) => lines.Add(line.ToArray()));
        return lines;
    }

    [Fact]
    public void CsvKeepsQuotedCommasNewLinesAndDoubledQuotes()
    {
        List<string[]> lines = Read("a,\"b,c\",\"d\ne\"\n\"say \"\"hi\"\"\",x\n");
        Assert.Equal(2, lines.Count);
        Assert.Equal(new[] { "a", "b,c", "d\ne" }, lines[0]);
        Assert.Equal(new[] { "say \"hi\"", "x" }, lines[1]);
    }

    [Fact]
    public void CsvReadsCrlfAndLastLineWithoutNewLine()
    {
        List<string[]> lines = Read("a,b\r\nc,d\r\ne,\"f\"");
        Assert.Equal(3, lines.Count);
        Assert.Equal(new[] { "a", "b" }, lines[0]);
        Assert.Equal(new[] { "c", "d" }, lines[1]);
        Assert.Equal(new[] { "e", "f" }, lines[2]);
    }

    [Fact]
    public void CsvTrailingCommaGivesEmptyLastValue()
    {
        // A trailing comma yields an empty last value on both lines.
        List<string[]> lines = Read("a,\nb,");
        Assert.Equal(2, lines.Count);
        Assert.Equal(new[] { "a", "" }, lines[0]);
        Assert.Equal(new[] { "b", "" }, lines[1]);
    }
}
