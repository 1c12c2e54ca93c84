/*
 * Moves a camera rig between preset viewpoints from the positions array, one move at a time.
 * ChangePosition starts GOChangePosition unless a move is already running. That coroutine sends
 * the leaving position's call_home message, waits for PreCheck and sends the target's call
 * message. It then interpolates position, rotation and field of view on both cameras, toggles
 * triggers or a single collider, waits for PostCheck, and only then stores the new index. The
 * traveling flag and NOWpos are the shared state that keeps moves from overlapping.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;


/// <summary>
/// One viewpoint: a target transform, a field of view in dof, optional SendMessage names for
/// arriving (call) and leaving (call_home), and flags that hide all triggers or one collider
/// object.
/// </summary>
[System.Serializable]
public class positiones
{
	public string name;
	public Transform pozicija;
	public float 	dof = 60.0f;
	public string call;
	public string call_home;
	public bool dissablecolliders;
	public bool dissablecollider;
	public GameObject whichCollider;
	public SpriteRenderer oneSprite;
}

[System.Serializable]
public class stimungCam : MonoBehaviour 
{
	public Transform kamera;
	public Camera cam_1;
	public Camera cam_2;
	public positiones[] positions;
	public Animator anim;
	public float travelSpeed = 3.0f;
	/// <summary>
	/// True for the whole of GOChangePosition; ChangePosition ignores requests while it is set.
	/// </summary>
	public bool traveling;

	public GameObject triggers;
	public GameObject GUIrings;

	/// <summary>
	/// Still names the position being left until the very end of a move.
	/// </summary>
	public int NOWpos;
	public float NOWdof;

	public SpriteRenderer[] spritekeeper;

	public stimungChanger sc;
	public ciljnikChanger ciljnikgui;
	public precisionGUI precisiongui;

	public virtual void Start()
	{
		
	}

	public virtual void Update()
	{
		if (Input.GetKey("b")) 
		{
			ChangePosition(0);
		} 

		if (Input.GetKey("s")) 
		{
			ChangePosition(5);
		} 
	}

	public virtual void ChangePosition(int to)
	{
		if (!traveling)
		{
	
		
			// Requesting the current position does nothing, except that asking for 1 while at 1
			// goes back to 0, so index 1 works as a toggle.
			if (NOWpos == to) {

				if (to == 1) StartCoroutine(GOChangePosition(0));

				
			} else {
			
				StartCoroutine(GOChangePosition(to));
			}
		}
	}

	public virtual IEnumerator GOChangePosition(int to)
	{
		traveling = true;

		// An empty name skips the call; SendMessage reaches only methods on components of this
		// GameObject.
		if (positions[NOWpos].call_home != string.Empty) gameObject.SendMessage (positions[NOWpos].call_home);
		
		yield return StartCoroutine(PreCheck(NOWpos, to));

		if (positions[to].call != string.Empty) DoCall(to);

		Vector3 nowpos  = kamera.position;
		
		Quaternion fromRot = kamera.rotation;
		
		float dist = Vector3.Distance ( nowpos, positions[to].pozicija.position);
		float nowDof = positions[NOWpos].dof;

		dist = Mathf.Abs(dist);

		Debug.Log("distance is: " + dist);
		
		// i grows by travelSpeed*deltaTime each frame, so a move lasts about 1/travelSpeed
		// seconds. At speed 3 and 60 fps it steps by 0.05 and runs 20 frames. Lerp clamps i, so
		// the last step that overshoots still lands exactly on the target.
		float i = 0.0f;
		while (i < 1.0f)
		{
			i += travelSpeed*Time.deltaTime;

			kamera.position = Vector3.Lerp(nowpos, positions[to].pozicija.position, i);
			kamera.rotation = Quaternion.Lerp(fromRot, positions[to].pozicija.rotation, i);

			NOWdof = Mathf.Lerp(positions[NOWpos].dof, positions[to].dof, i);
			cam_1.fieldOfView = NOWdof;
			cam_2.fieldOfView = NOWdof;

			yield return null;
		}
	
		// Leaving a single-collider position reactivates that collider and makes oneSprite fully
		// opaque, so both must be assigned whenever dissablecollider is set.
		if (positions[NOWpos].dissablecollider)
		{
			positions[NOWpos].whichCollider.SetActive(true);
			float alpha = 1.0f;
			Color MASKA = positions[NOWpos].oneSprite.color;
			MASKA.a = alpha;
			positions[NOWpos].oneSprite.color = MASKA;
		}

		// Going to 0 re-enables the triggers only if the position being left had hidden them. Any
		// other target hides them if it asks to, and otherwise hides just its own collider.
		if (to == 0)
		{
			if (positions[NOWpos].dissablecolliders)
			{
				EnableTriggers();
			}
		}
		else if (positions[to].dissablecolliders)
		{
			DisableTriggers();
		}
		else if (positions[to].dissablecollider)
		{
			positions[to].whichCollider.SetActive(false);			
		}


		yield return StartCoroutine(PostCheck(NOWpos, to));

		NOWpos = to;
		traveling = false;
	}

	public virtual void DoCall(int to)
	{
		string pos_name = positions[to].call;
		gameObject.SendMessage(pos_name);

	}

	public virtual void OtvoriPunjenje()
	{
		anim.SetTrigger("open_gun");
	}

	public virtual void ZatvoriPunjenje()
	{
		anim.SetTrigger("close_gun");
	}

	/// <summary>
	/// Exit effects keyed on the position being left. 0 and 3 start GUI fade-outs without waiting,
	/// and 4 calls DisableBoth. 2 calls DisableBoth, then blocks while widening the field of view
	/// from 6 to 27 and moving camera z from the fixed constant to the stored z.
	/// </summary>
	public virtual IEnumerator PreCheck(int from, int to)
	{
		switch(from)
		{
			case 0:
				StartCoroutine(FadeOutGUI());
				break;
			case 1:
				break;
			case 2:
				ciljnikgui.DisableBoth();
				float i = 0.0f;
				while (i < 1.0f)
				{
					i += travelSpeed*Time.deltaTime;

					NOWdof = Mathf.Lerp(6f, 27f, i);
					cam_1.fieldOfView = NOWdof;
					cam_2.fieldOfView = NOWdof;
					
					float pzk = Mathf.Lerp(-0.09070052f, positions[from].pozicija.position.z, i);
					Vector3 shto = kamera.position;
					shto.z = pzk;
					kamera.position = shto;
					
					if (from == 3)
					{
						float alp = Mathf.Lerp(255.0f, 42.0f, i);
						Color MASKA = sc.upSprite.color;
						MASKA.a = alp;
						sc.upSprite.color = MASKA;

						float alpb = Mathf.Lerp(255.0f, 42.0f, i);
						Color MASKAb = sc.downSprite.color;
						MASKAb.a = alpb;
						sc.downSprite.color = MASKAb;
					}

					yield return null;
				}




				
				break;
			case 3:
				StartCoroutine(precisiongui.FadeOutGUI());
				break;
			case 4:
				ciljnikgui.DisableBoth();
				break;
			default:
				break;
		}
		
	}

	/// <summary>
	/// Entry effects keyed on the target. 0 and 3 start fade-ins without waiting, 4 calls
	/// EnableFront, and 2 waits for DoCameraTargeterPostZoom before calling EnableBack.
	/// </summary>
	public virtual IEnumerator PostCheck(int from, int to)
	{
		switch(to)
		{
			case 0:
				StartCoroutine(FadeInGUI());
				break;
			case 2:
				
				yield return StartCoroutine(DoCameraTargeterPostZoom(to));
			
				ciljnikgui.EnableBack();
				
				break;
			case 3:
				StartCoroutine(precisiongui.FadeInGUI());
				
				break;
			case 4:
				ciljnikgui.EnableFront();
				
				break;
			default:
				break;
		}
		
	}

	/// <summary>
	/// Reverse of the case-2 step in PreCheck; only z changes, so the x and y set by the main move
	/// stay as they are.
	/// </summary>
	public virtual IEnumerator DoCameraTargeterPostZoom(int to)
	{
		float i = 0.0f;
		while (i < 1.0f)
		{
			i += travelSpeed*Time.deltaTime;

			NOWdof = Mathf.Lerp(27f, 6f, i);
			cam_1.fieldOfView = NOWdof;
			cam_2.fieldOfView = NOWdof;
			
			float pzk = Mathf.Lerp(positions[to].pozicija.position.z, -0.09070052f, i);
			Vector3 shto = kamera.position;
			shto.z = pzk;
			kamera.position = shto;
			


			if (to == 3)
			{
				float alp = Mathf.Lerp(42.0f, 255.0f, i);
				Color MASKA = sc.upSprite.color;
				MASKA.a = alp;
				sc.upSprite.color = MASKA;

				float alpb = Mathf.Lerp(42.0f, 255.0f, i);
				Color MASKAb = sc.downSprite.color;
				MASKAb.a = alpb;
				sc.downSprite.color = MASKAb;

			}


			yield return null;
		}
	}

	public virtual void EnableTriggers()
	{
		foreach(Transform tran in triggers.transform)
		{
			tran.gameObject.SetActive(true);
		}

		foreach(Transform tran in GUIrings.transform)
		{
			tran.gameObject.SetActive(true);
		}
	}

	public virtual void DisableTriggers()
	{
		foreach(Transform tran in triggers.transform)
		{
			tran.gameObject.SetActive(false);
		}
		
		foreach(Transform tran in GUIrings.transform)
		{
			tran.gameObject.SetActive(false);
		}
	}

	public virtual void GoToInitial()
	{
	}

	/// <summary>
	/// Runs at a fixed rate of 3 per second, so a fade takes about a third of a second whatever
	/// travelSpeed is.
	/// </summary>
	public virtual IEnumerator FadeInGUI()
	{
		float i = 0.0f;
		while (i < 1.0f)
		{
			i += (3.0f) * Time.deltaTime;

			for (int s = 0; s < spritekeeper.Length; s++)
			{
				float alp = i;
				Color MASKA = spritekeeper[s].color;
				MASKA.a = alp;
				spritekeeper[s].color = MASKA;
			}

			yield return null;
		}	
	}

	public virtual void MakeGUIinvisible()
	{
		for (int s = 0; s < spritekeeper.Length; s++)
		{
			float alp = 0.00f;
			Color MASKA = spritekeeper[s].color;
			MASKA.a = alp;
			spritekeeper[s].color = MASKA;	
		}
	}

	/// <summary>
	/// Stops once alpha falls to about 0.33 or below, which leaves the sprites partly visible;
	/// MakeGUIinvisible sets them to zero.
	/// </summary>
	public virtual IEnumerator FadeOutGUI()
	{
		float i = 1.0f;
		while (i > 0.33f)
		{
			i -= (3.0f) * Time.deltaTime;

			for (int s = 0; s < spritekeeper.Length; s++)
			{
				float alp = i;
				Color MASKA = spritekeeper[s].color;
				MASKA.a = alp;
				spritekeeper[s].color = MASKA;
			}
			yield return null;
		}
	}
}
