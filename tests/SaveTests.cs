/*
 * Checks the save files written under SaveFolder: Data.xml as Home creates it, Data values read
 * back through a fresh Data, and XMLManager node building, querying and path prefixing in its own
 * Nodes.xml. Home is loaded first in each test, before any file is read.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml;
using UnityEngine;
using Xunit;

/// <summary>Saved data: XMLManager and Data under the WTK root.</summary>
public class SaveTests : Game
{
    [Fact]
    public void Home_start_saves_sound_characters_tips_and_three_keys_under_WTK()
    {
        Host.LoadScene("Home");
        var doc = new XmlDocument();
        doc.Load(Path.Combine(SaveFolder, "Data.xml"));
        Assert.Equal("WTK", doc.DocumentElement.Name);
        Assert.Equal("Open", doc.SelectSingleNode("WTK/Sound/@State").Value);
        // Home start writes 17 Animator nodes and 20 Tip nodes, sound Open and Chicken in use.
        Assert.Equal(17, doc.SelectNodes("WTK/Animators/Animator").Count);
        Assert.Equal("Chicken", doc.SelectSingleNode("WTK/Animators/@IsUsing").Value);
        Assert.Equal(20, doc.SelectNodes("WTK/Tips/Tip").Count);
        Assert.Equal("3", KeyCount());
        Assert.Equal(0, Host.ExceptionCount);
    }

    [Fact]
    public void Keys_levels_doors_tips_and_position_survive_a_new_Data()
    {
        Host.LoadScene("Home");
        var data = new Data();
        // Two keys added to the three from Home start, so a fresh Data reads 5.
        data.AddKey(2);
        data.LevelsXmlInit();
        Assert.False(data.GetLevel(4));
        data.SetLevel(4, true);
        data.DoorXmlInit();
        // The door is looked up through a child named Level4 under S_door_7, and later found again
        // by the name "Level4".
        var door = new GameObject("S_door_7");
        new GameObject("Level4").transform.parent = door.transform;
        var saved = data.GetDoor(door);
        Assert.Equal("IsClose", saved.state);
        saved.state = "IsOpen";
        data.SetDoor(saved);
        data.GetPlayerPos();
        data.SetPlayerPos(new Vector3(2, -3, 0));
        data.SetTip(new Data.TipsDto { num = 3, key = "stop", val = "停", pName = "" });

        var again = new Data();
        Assert.Equal(5, again.GetKeyCount());
        Assert.True(again.GetLevel(4));
        Assert.Equal("IsOpen", again.GetDoor("Level4").state);
        Assert.Equal(new Vector3(2, -3, 0), again.GetPlayerPos());
        Assert.Equal("停", again.GetTip("stop").val);
        // A door with no saved entry reads back as null.
        Assert.Null(again.GetDoor("Level9"));
    }

    [Fact]
    public void XMLManager_finds_a_node_by_all_its_attributes_reads_its_text_and_keeps_every_segment_of_a_path()
    {
        Host.LoadScene("Home");
        var xml = new XMLManager("Nodes.xml");
        // Builds a Door node with ID and State attributes and optional child nodes.
        XMLHelper Door(string id, List<XMLHelper> subnodes = null) => new XMLHelper
        {
            Key = "Door",
            Values = new List<XMLHelper> { new XMLHelper { Key = "ID", Value = id }, new XMLHelper { Key = "State", Value = "IsClose" } },
            XmlSubnode = subnodes
        };
        xml.AddXML("WTK", new List<XMLHelper> { Door("1"), Door("2", new List<XMLHelper> { new XMLHelper { Key = "Name", Value = "North" } }) });
        Assert.Equal("North", xml.QueryXMLNodes("WTK/Door[@ID='2']/Name").Value);
        // Door 2's only child, Name, has no children of its own.
        Assert.Empty(xml.QueryXMLNodes("WTK/Door[@ID='2']").XmlSubnode.Single().XmlSubnode);
        // GetNode puts a fixed root in front of the path and keeps both segments, Door and Name.
        Assert.Equal("ZALSAVO/Door/Name", XMLManager.GetNode("Door/Name"));
    }
}
