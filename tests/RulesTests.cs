using UnityEngine;
using Xunit;

/// <summary>Rules of the game checked on its classes directly, where no scene is needed.</summary>
public class RulesTests
{
    [Fact]
    public void NameInputBuildsTheNameFromLetterIndicesAndTurnsFiveBlanksIntoAAAAA()
    {
        NameInput nameInput = new GameObject("nameInput").AddComponent<NameInput>();

        Assert.Equal("AZ_09", nameInput.GetInputName(new[] { 1, 26, 0, 27, 36 }));
        Assert.Equal("AAAAA", nameInput.GetInputName(new[] { 0, 0, 0, 0, 0 }));
    }
}
