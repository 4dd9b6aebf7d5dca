/*
 * Unit tests of two game pieces built without a running scene. They check stage lookup by name in
 * a CObjectConfig, and the preferred sizes and row counts of the advanced image and text layout
 * elements, whose private limits are set through Build.Set.
 */
using System.Collections.Generic;
using Example;
using game;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class BuildTests
{
    [Fact]
    public void ObjectConfigFindsAndSetsStagesByName()
    {
        var config = new CObjectConfig();
        config.stages = new List<Stage> { new Stage { StageName = "ruin" }, new Stage { StageName = "house" } };
        Assert.Same(config.stages[1], config.GetStageByName("house"));
        config.SetStageByName("house");
        Assert.Same(config.stages[1], config.GetCurrentStage());
        config.SetStageByName("castle");
        Assert.Equal(2, config.current_stage);
        // Both 0 and 3 give null when there are two stages, so GetCurrentStage counts stages from
        // 1.
        config.current_stage = 0;
        Assert.Null(config.GetCurrentStage());
        config.current_stage = 3;
        Assert.Null(config.GetCurrentStage());
    }

    [Fact]
    public void LayoutElementsCapAndWidenPreferredSizes()
    {
        GameObject go = Build.Ui("image", null);
        Build.Image(go, "wide");
        var image = go.AddComponent<UIAdvanceImageLayoutElement>();
        Build.Set(image, "maximalWidth", 40f);
        Build.Set(image, "maximalHeght", 100f);
        Assert.Equal(40f, image.preferredWidth);
        Assert.Equal(64f, image.preferredHeight);
        image.rowCount = 5;
        Assert.Equal(2, image.rowCount);

        var text = Build.Text("text", null, "ab").gameObject.AddComponent<UIAdvanceTextLayoutElement>();
        Build.Set(text, "minimalWidth", 50f);
        // The text "ab" is 2 characters × 7 = 14 wide in the stub's Text, so the 50 minimum wins.
        Assert.Equal(50f, text.preferredWidth);
        text.GetComponent<Text>().text = new string('a', 20);
        // Twenty characters make 20 × 7 = 140, which is above the minimum, so the text's own
        // preferred width passes through unchanged.
        Assert.Equal(text.GetComponent<Text>().preferredWidth, text.preferredWidth);
        text.RowCount = 3;
        Assert.Equal(2, text.RowCount);
    }
}
