/*
 * Spawns the shooting area for a mode and fills it with fixtures. LoadAreaFromDisk maps the mode
 * name to a room index, instantiates that room's prefab under this object with its reference
 * object's local position and scale, and toggles the competition objects.
 * ProceedPlacingAssembliesInRoom then reads the room_assembler on the new room and spawns target,
 * monitor and ad prefabs at its placement transforms.
 */
using System;
using UnityEngine;

[Serializable]
public class shootingGallery_manager : MonoBehaviour
{
	public string[] rooms;

	public int room;

	public GameObject room_GO;

	public string resourceFolder;

	public instroomdata[] roomData;

	public roomassemblies roomAssembly;

	public bool override_loading;

	public Transform ref_monitor_screen;

	public Transform ref_monitor_button;

	public GameObject likovi_lomesh;

	public GameObject mete_competition;

	public bool debug;

	public shootingGallery_manager()
	{
		this.rooms = new string[2]
		{
			"practice",
			"compete"
		};
		this.resourceFolder = "ROOMS";
		this.roomAssembly = new roomassemblies();
		this.debug = true;
	}

	public virtual void Start()
	{
	}

	public virtual void LoadAreaFromDisk(string which)
	{
		// With override_loading set, or for an unlisted name, room keeps its current value;
		// "monthly" and "special" both map to room 1.
		if (!this.override_loading)
		{
			switch (which)
			{
			case "practice":
				this.room = 0;
				break;
			case "monthly":
				this.room = 1;
				break;
			case "special":
				this.room = 1;
				break;
			}
		}
		this.Dbg("Loading <" + this.rooms[this.room] + "> area from DISK...");
		this.room_GO = (GameObject)UnityEngine.Object.Instantiate(this.roomData[this.room].prefab_obj);
		this.room_GO.transform.parent = this.gameObject.transform;
		this.room_GO.transform.localPosition = this.roomData[this.room].ref_object.transform.localPosition;
		this.room_GO.transform.localScale = this.roomData[this.room].ref_object.transform.localScale;
		this.Dbg("Area <" + this.rooms[this.room] + "> LOADED ... proceeding to place assemblies into it");
		// Only room 1 moves the monitor screen and button references to fixed local positions and
		// shows likovi_lomesh and mete_competition; any other room hides them.
		if (this.room == 1)
		{
			this.PositionMonitorAndButtonToo();
			this.likovi_lomesh.SetActive(true);
			this.mete_competition.SetActive(true);
		}
		else
		{
			this.likovi_lomesh.SetActive(false);
			this.mete_competition.SetActive(false);
		}
		this.ProceedPlacingAssembliesInRoom();
	}

	public virtual void PositionMonitorAndButtonToo()
	{
		this.ref_monitor_screen.localPosition = new Vector3(-2.63f, -6f, 3.9f);
		this.ref_monitor_button.localPosition = new Vector3(-1.39f, -2.45f, 1.4f);
	}

	public virtual void ProceedPlacingAssembliesInRoom()
	{
		// The spawned room's root must carry room_assembler; the fixtures are spawned without a
		// parent.
		room_assembler room_assemblies = (room_assembler)this.room_GO.GetComponent(typeof(room_assembler));
		for (int i = 0; i < room_assemblies.assemblyPosition.target_ob.Length; i++)
		{
			UnityEngine.Object.Instantiate(this.roomAssembly.target_ob, room_assemblies.assemblyPosition.target_ob[i].position, room_assemblies.assemblyPosition.target_ob[i].rotation);
		}
		for (int j = 0; j < room_assemblies.assemblyPosition.player_monitor.Length; j++)
		{
			// The first monitor slot gets player_monitor and every later slot default_monitor.
			if (j == 0)
			{
				UnityEngine.Object.Instantiate(this.roomAssembly.player_monitor, room_assemblies.assemblyPosition.player_monitor[j].position, room_assemblies.assemblyPosition.player_monitor[j].rotation);
			}
			else
			{
				UnityEngine.Object.Instantiate(this.roomAssembly.default_monitor, room_assemblies.assemblyPosition.player_monitor[j].position, room_assemblies.assemblyPosition.player_monitor[j].rotation);
			}
		}
		for (int k = 0; k < room_assemblies.assemblyPosition.hanging_ads.Length; k++)
		{
			UnityEngine.Object.Instantiate(this.roomAssembly.hanging_ads, room_assemblies.assemblyPosition.hanging_ads[k].position, room_assemblies.assemblyPosition.hanging_ads[k].rotation);
		}
		this.Dbg("Assemblies placed and ready, this should render ROOM ready bro!");
	}

	public virtual void Dbg(string str)
	{
		if (this.debug)
		{
			Debug.Log("<color=white>sg-Manager: </color>" + str);
		}
	}
}
