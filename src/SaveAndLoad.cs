//import the necessary libraries, a C# to serialize, a library to handle files Input and Output, and libraries related to Unity
using System;
using System.Linq;
using System.IO;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Advertisements;
using UnityEngine.SceneManagement;
using UnityEngine.Purchasing;
using UnityEngine.EventSystems;
using UnityEngine.Analytics;

public class SaveAndLoad
{
	//Create a public static variable playerData of type PlayerData
	public static PlayerData data = new PlayerData();

	//Only the types a saved game holds may be read back from the file
	private sealed class PlayerDataBinder : SerializationBinder
	{
		public override Type BindToType(string assemblyName, string typeName)
		{
			if(typeName == typeof(PlayerData).FullName){ return typeof(PlayerData); }
			if(typeName == typeof(bool[]).FullName){ return typeof(bool[]); }
			if(typeName == typeof(int[]).FullName){ return typeof(int[]); }
			throw new SerializationException("Unexpected type in saved game: " + typeName);
		}
	}

	//Method to save a file
	public static void SaveGame(){
		// Refreshes the snapshot from App first so the file reflects the current game state.
		data.UpdateVarsFromApp();
		//This is a variable that will hold Binary code
		BinaryFormatter bf = new BinaryFormatter();
		//Create the file in Application.persistentDataPath, the location of files in the users device, in this case in a file called savedGame.gd
		FileStream file = File.Create (Application.persistentDataPath + "/savedGame.gd"); 
		//PlayerData Inherits from System.Object, so is in fact a System.Object, so we can serialize it and save it as a binary file in our file that is a file in the users (computer, cell, console, etc).
		bf.Serialize (file, data);
		//once we are done we need to close the file
		file.Close ();
	}

	//Method to Load the data from a saved file, that could have been saved while playing around in the scene or in prior playings.
	public static void LoadGame(){
		//check if the file exists
		if(File.Exists(Application.persistentDataPath + "/savedGame.gd")){
			//Again do not forget that a Binary Formatter uses Binary code to save the file info
			BinaryFormatter bf = new BinaryFormatter();
			bf.Binder = new PlayerDataBinder();
			//Create a FileStream variable that will hold the info from the saved file, (Open its value) from the savedGame.gd file, to do this we need to open the file, to do this we need to specify the fileMode, we do this with FileMode.Open
			using FileStream file = File.Open(Application.persistentDataPath + "/savedGame.gd", FileMode.Open);
			//Assign to data the info that was serialized to the file
			//Deserialize... recover values from a file and assign them to a variable.
			data = (PlayerData)bf.Deserialize(file);
			//Always close the files!
			file.Close();
			data.SaveVarsToApp();
		}
	}

	//Method to Delete a saved file
	public static void DeleteSaveGame(){
		//check if the file exists
		if(File.Exists(Application.persistentDataPath + "/savedGame.gd")){
			File.Delete (Application.persistentDataPath + "/savedGame.gd");
		}
	}

}
