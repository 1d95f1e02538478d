/*
 * Defines one saved routine (a name, a round count, a repeat flag and four interval lengths in
 * seconds) and the list type that stores all routines as one XML file in
 * Application.persistentDataPath. Save replaces the file with the whole list, and Load reads it
 * back and needs the file to exist.
 */
using System.IO;
using System.Xml.Serialization;
using System.Collections.Generic;

/// <summary>
/// The public fields carry the XML attribute names. They are also what Unity's JsonUtility
/// serializes, which is how CustomIntervalList hands a routine to the timer. The properties only
/// wrap the fields.
/// </summary>
[XmlRoot("CustomInterval")]
public class CustomInterval
{
    [XmlAttribute("name")]
    public string name;

    [XmlAttribute("rounds")]
    public int rounds;

    [XmlAttribute("repeatAtTheEnd")]
    public bool repeatAtTheEnd;

    /// <summary>
    /// Interval lengths are whole seconds, and the timer skips any that is zero.
    /// </summary>
    [XmlAttribute("interval1")]
    public int interval1;

    [XmlAttribute("interval2")]
    public int interval2;

    [XmlAttribute("interval3")]
    public int interval3;

    [XmlAttribute("interval4")]
    public int interval4;

    public string Name
    {
        get { return name; }
        set { name = value; }
    }

    public int Rounds
    {
        get { return rounds; }
        set { rounds = value; }
    }

    public bool RepeatAtTheEnd
    {
        get { return repeatAtTheEnd; }
        set { repeatAtTheEnd = value; }
    }

    public int Interval1
    {
        get { return interval1; }
        set { interval1 = value; }
    }

    public int Interval2
    {
        get { return interval2; }
        set { interval2 = value; }
    }

    public int Interval3
    {
        get { return interval3; }
        set { interval3 = value; }
    }

    public int Interval4
    {
        get { return interval4; }
        set { interval4 = value; }
    }
}

 

[XmlRootAttribute("CustomIntervalList")]
public class CustomIntervalCollection : List<CustomInterval>
{

    public void Save()
    {
        Save(Path.Combine(UnityEngine.Application.persistentDataPath, "customIntervalList.xml"));
    }

    private void Save(string path)
    {
        var serializer = new XmlSerializer(typeof(CustomIntervalCollection));
        // FileMode.Create truncates an existing file, so each save replaces the whole stored list.
        using (var stream = new FileStream(path, FileMode.Create))
        {
            serializer.Serialize(stream, this);
        }
    }

    public static CustomIntervalCollection Load(string path)
    {
        var serializer = new XmlSerializer(typeof(CustomIntervalCollection));
        // FileMode.Open throws when the file is absent; CustomEdit and CustomIntervalList check
        // File.Exists before calling Load.
        using (var stream = new FileStream(path, FileMode.Open))
        {
            return serializer.Deserialize(stream) as CustomIntervalCollection;
        }
    }

    public static CustomIntervalCollection Load()
    {
        return Load(Path.Combine(UnityEngine.Application.persistentDataPath, "customIntervalList.xml"));
    }
}
