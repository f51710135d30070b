// Treasure boxes: finding one in the city, free chests counting down, paid chests, and opening
// with the gifts credited to the balances.
using System;
using System.IO;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    public class TreasureBoxTests : GameTest
    {
        [Fact]
        public void ProbabilityTestPrintsTheSpread()
        {
            Boot();
            TextWriter console = Console.Out;
            var output = new StringWriter();
            Console.SetOut(output);
            try
            {
                new GameObject("ProbabilityTest").AddComponent<ProbabilityTest>();
                Host.Step(1, 0.02f);
            }
            finally
            {
                Console.SetOut(console);
            }
            Console.WriteLine(output);
            Assert.Contains("Cars7 = ", output.ToString());
            Assert.Contains(" Power = ", output.ToString());
        }
    }
}
