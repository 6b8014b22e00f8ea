/*
 * Polls the selected kitty every 0.1 s and plays the matching preview animation only when the
 * selection changes.
 */
using UnityEngine;
using System.Collections;

public class PreviewKitteh : MonoBehaviour 
{
	/// <summary>
	/// Starts as ADVENTURE, the enum default. If ADVENTURE is already selected at start, no change
	/// is seen and nothing is played until the selection changes.
	/// </summary>
	private KittyManager.KittyType	_curType;
	
	public Animator	_animator;
	
	// Use this for initialization
	void Start() 
	{
		StartCoroutine (ManagePreview());
	}	
	
	IEnumerator ManagePreview()
	{
		while (true)
		{
			yield return new WaitForSeconds (0.1f);
			
			if (_curType != GameCore._instance._kittyManager.GetKittyType())
			{
				_curType = GameCore._instance._kittyManager.GetKittyType();
				
				// The arguments are animator state names and do not all match the type names;
				// PURRSIDON plays Afurrdite.
				switch (_curType)
				{
				case KittyManager.KittyType.ADVENTURE:
					_animator.Play ("NyanaJones");
					break;
					
				case KittyManager.KittyType.AGENT_9:
					_animator.Play ("Agent9");
					break;
					
				case KittyManager.KittyType.WHISPURR:
					_animator.Play ("Whispurr");
					break;
					
				case KittyManager.KittyType.PURRSIDON:
					_animator.Play ("Afurrdite");
					break;
					
				case KittyManager.KittyType.HAIRY_PAWTER:
					_animator.Play ("HairyPawter");
					break;
					
				case KittyManager.KittyType.LEOPAWTO:
					_animator.Play ("Leopawto");
					break;
					
				case KittyManager.KittyType.FUZZ_FLIGHTGEAR:
					_animator.Play ("Fuzz");
					break;
					
				case KittyManager.KittyType.KING_PAWTHUR:
					_animator.Play ("KingPawthur");
					break;
					
				case KittyManager.KittyType.CATELIA_FURHART:
					_animator.Play ("Catelia");
					break;
				}
			}
		}
	}
}
