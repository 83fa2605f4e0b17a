/*
 * Saves and loads two per-account lists of MapEvent objects as JSON files in the app's persistent
 * data folder: one for map events and one for base events. Reads return an empty list when the
 * file is new or empty, or when the user level is 1 or lower. Writes overwrite the file, and below
 * level 2 they first empty the caller's list so that an empty array is saved.
 * ReWriteBaseEventToFile updates one entry in the shared UniverseSystemInfo.mapOpponentEvents list
 * and rewrites the whole base-events file from it.
 */
using System;
using System.Collections.Generic;
using LitJson;
using System.IO;
using UnityEngine;

public class LocalEventSaves
{

    private static readonly string FILE_NAME = "mapEvents";
	private static readonly string FILE_NAME_BASE = "baseEvents";

    internal static List<MapEvent> ReadMapEventsFromFile()
    {
        List<MapEvent> res = new List<MapEvent>();
		// Colons in the UID become underscores, so UID "a:b" gives the file name "mapEvents_a_b".
		string path = Application.persistentDataPath + "/" + FILE_NAME + "_" + UniverseSystemInfo.UID.Replace(':', '_');

        string text = null;
        // OpenOrCreate creates an empty file on first use, so the read gets no text and the method
        // returns the new empty list.
        using (FileStream fileStream
            = new FileStream(path, FileMode.OpenOrCreate))
        {
            using (StreamReader reader = new StreamReader(fileStream))
            {
                // At user level 0 or 1 the file content is not read, so any saved events are
                // ignored.
                if (UniverseSystemInfo.userLevel > 1)
                {
                    text = reader.ReadToEnd();
                }
                reader.Close();
            }

        }
        if (!string.IsNullOrEmpty(text))
        {
            res = JsonMapper.ToObject<List<MapEvent>>(text);
        }
        return res;
    }
	
	internal static List<MapEvent> ReadBaseEventsFromFile()
	{
		List<MapEvent> res = new List<MapEvent>();
		string path = Application.persistentDataPath + "/" + FILE_NAME_BASE + "_" + UniverseSystemInfo.UID.Replace(':', '_');
		
		string text = null;
		using (FileStream fileStream
		      = new FileStream(path, FileMode.OpenOrCreate))
		{
			using (StreamReader reader = new StreamReader(fileStream))
			{
				if (UniverseSystemInfo.userLevel > 1)
				{
					text = reader.ReadToEnd();
				}
				reader.Close();
			}
			
		}
		if (!string.IsNullOrEmpty(text))
		{
			res = JsonMapper.ToObject<List<MapEvent>>(text);
		}
		return res;
	}

    internal static void WriteMapEventsToFile(List<MapEvent> mapEvents)
    {
        // This empties the caller's own list, not a copy.
        if (UniverseSystemInfo.userLevel < 2)
        {
            mapEvents.Clear();
        }
        string path = Application.persistentDataPath + "/" + FILE_NAME + "_" + UniverseSystemInfo.UID.Replace(':', '_');
        string textJson = JsonMapper.ToJson(mapEvents);
        // FileMode.Truncate needs the file to exist already, as the read methods' OpenOrCreate
        // ensures.
        using (FileStream fileStream
            = new FileStream(path, FileMode.Truncate))
        {
            using (StreamWriter writer = new StreamWriter(fileStream))
            {
                writer.Write(textJson);
                writer.Close();
            }

        }
    }

	internal static void WriteBaseEventsToFile(List<MapEvent> mapEvents)
	{
		if (UniverseSystemInfo.userLevel < 2)
		{
			mapEvents.Clear();
		}
		string path = Application.persistentDataPath + "/" + FILE_NAME_BASE  + "_" + UniverseSystemInfo.UID.Replace(':', '_');
		string textJson = JsonMapper.ToJson(mapEvents);
		using (FileStream fileStream
		       = new FileStream(path, FileMode.Truncate))
		{
			using (StreamWriter writer = new StreamWriter(fileStream))
			{
				writer.Write(textJson);
				writer.Close();
			}
			
		}
	}

    /**
     * Отметка, что игрок появился в этом бою
     */
    internal static void ReWriteBaseEventToFile(MapEvent mapEvent)
    {
	    List<MapEvent> opponents = UniverseSystemInfo.mapOpponentEvents;
	    // If no entry matches, index is -1 and the assignment below throws
	    // ArgumentOutOfRangeException.
	    int index = opponents.FindIndex((MapEvent x) => { return x.EqualsWithOutNew(mapEvent); });
	    mapEvent.newEvent = false;
	    opponents[index] = mapEvent;
        string path = Application.persistentDataPath + "/" + FILE_NAME_BASE + "_" + UniverseSystemInfo.UID.Replace(':', '_');
        string textJson = JsonMapper.ToJson(opponents);
        using (FileStream fileStream
		                         = new FileStream(path, FileMode.Create))
        {
            using (StreamWriter writer = new StreamWriter(fileStream))
            {
                writer.Write(textJson);
                writer.Close();
            }

        }
    }
}
