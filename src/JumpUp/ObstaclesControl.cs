/*
 * Stacks obstacle blocks above the player from three pools of prefab instances, chosen by
 * GameManager.Height: light below 7, middle from 7 to 70, hard from 71. Awake loads each tier from
 * Resources and keeps one disabled instance per prefab under poolObj. AddBlockOnScene culls one
 * block that is too far from the player, then, while fewer than three are shown, places a random
 * unshown block one block height above the last one. blocksActive holds the shown blocks in the
 * order they were added. Start clears them for a new run; Revive drops blocks under the player and
 * moves the camera and trigger line to the lowest block left.
 */
using UnityEngine;
using System.Collections.Generic;

namespace JumpUp
{
	public class ObstaclesControl : MonoBehaviour
	{
		private enum BlockMode{Light,Middle,Hard}

		public GameObject poolObj;

		public Transform lineObstaclesCollide;
		public Transform blockHeightPrefab;


		List<Transform> blocksLight = new List<Transform> ();
		List<Transform> blocksMiddle = new List<Transform> ();
		List<Transform> blocksHard = new List<Transform> ();
		List<Transform> blocksActive = new List<Transform> ();
		BlockMode currentBlockMode;

		GameManager gameManager;

		/// <summary>
		/// Measured against the player in Awake, but later applied as an offset from the camera in
		/// Start and Revive, and as a step in LineObstaclesMove.
		/// </summary>
		float yLineCollideShift;
		float lastBlockY;
		float blockHeight;
		float blockPosZ;

		#region Unity callbacks
		void Awake ()
		{
			if (!enabled)
				poolObj.SetActive (false);
			
			gameManager = GameManager.Instance;

			// Block spacing and the culling distances are all in units of this single height.
			blockHeight = blockHeightPrefab.GetComponent<BoxCollider2D> ().size.y;
			// Blocks are placed 10 units in front of the camera on Z.
			blockPosZ = gameManager.MainCamera.position.z + 10;
			yLineCollideShift = lineObstaclesCollide.position.y - gameManager.Player.transform.position.y;


			PrefabsAddInList (BlockMode.Light.ToString (), blocksLight);
			PrefabsAddInList (BlockMode.Middle.ToString (), blocksMiddle);
			PrefabsAddInList (BlockMode.Hard.ToString (), blocksHard);

			// InitBlock swaps each loaded prefab for its scene instance, so after Awake these
			// lists hold pooled instances, not assets.
			blocksLight = InitBlock (blocksLight);
			blocksMiddle = InitBlock (blocksMiddle);
			blocksHard = InitBlock (blocksHard);
		}


		public void Start ()
		{
			lineObstaclesCollide.position = new Vector3 (0, gameManager.MainCamera.position.y + yLineCollideShift, lineObstaclesCollide.position.z);
			// The i-- after RemoveAt keeps the index on the element that shifted into the freed
			// slot, so the whole list is emptied.
			for (int i = 0; i < blocksActive.Count; i++) {
				Transform removedBlock = blocksActive [i];
				blocksActive.RemoveAt (i);
				removedBlock.gameObject.SetActive (false);
				i--;
			}

			DisableAllElement (blocksLight);
			DisableAllElement (blocksMiddle);
			DisableAllElement (blocksHard);
			AddBlockOnScene ();
		}

		public void Revive ()
		{
			for (int i = 0; i < blocksActive.Count; i++) {
				// The test uses the block's bottom edge (centre minus half height). With
				// blockHeight 4, a block at y 10 has its bottom at 8, so a player at 9 removes it.
				if (blocksActive [i].position.y - blockHeight / 2 < gameManager.Player.position.y) {
					Transform removedBlock = blocksActive [i];
					blocksActive.RemoveAt (i);
					removedBlock.gameObject.SetActive (false);
					i--;
				}
			}

			// If no block remains, the camera and the obstacle line stay where they are.
			if (blocksActive.Count == 0)
				return;
			float lowestPositionBlock = float.MaxValue;
			for (int i = 0; i < blocksActive.Count; i++) {
				if (blocksActive [i].position.y < lowestPositionBlock)
					lowestPositionBlock = blocksActive [i].position.y;
			}

			// Puts the camera at the bottom edge of the lowest remaining block.
			gameManager.MainCamera.position = new Vector3 (0, lowestPositionBlock - blockHeight / 2, gameManager.MainCamera.position.z);
			lineObstaclesCollide.position = new Vector3 (0, gameManager.MainCamera.position.y + yLineCollideShift, lineObstaclesCollide.position.z);
		}
		#endregion

		void DisableAllElement (List<Transform> blockList)
		{
			for (int i = 0; i < blockList.Count; i++) {
				blockList [i].gameObject.SetActive (false);
			}
		}

		void PrefabsAddInList (string modeLevel, List<Transform> blockList)
		{
			string resPath = "Prefabs/BlocksPref/" + modeLevel;
			Object[] allBlocks = Resources.LoadAll (resPath, typeof(GameObject));
			foreach (Object block in allBlocks) {
				GameObject blockObj = (GameObject)block;
				Transform blockTransform = blockObj.transform;
				blockList.Add (blockTransform);
			}
		}

		List<Transform> InitBlock (List<Transform> blockList)
		{
			for (int i = 0; i < blockList.Count; i++) {
				string name = blockList [i].name;
				// Instantiate appends "(Clone)" to the name, so the name is restored; ObjNeedAdd
				// and isExist find blocks by that exact name.
				blockList [i] = Instantiate<Transform> (blockList [i], new Vector3 (0, 0, blockPosZ), Quaternion.identity);
				blockList [i].name = name;
				blockList [i].parent = poolObj.transform;
				blockList [i].gameObject.SetActive (false);
			}
			return blockList;
		}

		/// <summary>
		/// add block on scene
		/// </summary>
		public void AddBlockOnScene ()
		{
			LastBlockY ();
			CheckBlockList ();

			string strBlock = string.Empty;
			int numBlock = 0;

			// Nothing is added once three or more blocks are active.
			if (!CheckPoolCount ()) {

				if (gameManager.Height < 7) {
					// The integer Random.Range excludes its maximum, so this picks 1 to Count.
					// Prefabs must be named BlockLight1 to BlockLightN for the lookup to match.
					numBlock = Random.Range (1, blocksLight.Count + 1);
					strBlock = "BlockLight" + numBlock;
					currentBlockMode = BlockMode.Light;
				} else if (gameManager.Height >= 7 && gameManager.Height <= 70) {
					numBlock = Random.Range (1, blocksMiddle.Count + 1);
					strBlock = "BlockMiddle" + numBlock;
					currentBlockMode = BlockMode.Middle;
				} else if (gameManager.Height >= 71) {
					numBlock = Random.Range (1, blocksHard.Count + 1);
					strBlock = "BlockHard" + numBlock;
					currentBlockMode = BlockMode.Hard;
				}

				// An already shown pick retries recursively with a new random number, so the tier
				// needs at least one block that is not currently shown.
				if (!isExist (strBlock)) {
					ObjNeedAdd (currentBlockMode, strBlock);
				} else
					AddBlockOnScene ();
			}

		}

		void LastBlockY ()
		{
			// With no active blocks, or at height 0, the first block goes 6 units above the
			// camera. Otherwise it goes one block height above the last one added; for example,
			// last at 12 with height 4 gives 16.
			if (blocksActive.Count == 0)
				lastBlockY = gameManager.MainCamera.position.y + 6;
			else if (blocksActive.Count != 0) {
				if (gameManager.Height == 0)
					lastBlockY = gameManager.MainCamera.position.y + 6;
				else
					lastBlockY = blocksActive [blocksActive.Count - 1].position.y + blockHeight;
			}
		}

		void ObjNeedAdd (BlockMode blockMode, string strBlock)
		{
			List<Transform> currentBlockList = null;
			if (blockMode == BlockMode.Light)
				currentBlockList = blocksLight;
			else if (blockMode == BlockMode.Middle)
				currentBlockList = blocksMiddle;
			else if (blockMode == BlockMode.Hard)
				currentBlockList = blocksHard;


			Transform transNeedBlock = null;
			// Finds the pooled instance by its restored name, moves it to lastBlockY and activates
			// it.
			for (int i = 0; i < currentBlockList.Count; i++) {
				if (currentBlockList [i].name == strBlock) {
					transNeedBlock = currentBlockList [i];
					transNeedBlock.position = new Vector3 (0, lastBlockY, blockPosZ);
					transNeedBlock.gameObject.SetActive (true);
					break;
				}
			}
			blocksActive.Add (transNeedBlock);

		}

		bool isExist (string strBlock)
		{
			for (int i = 0; i < blocksActive.Count; i++) {
				if (blocksActive [i].name == strBlock) {
					return true;
				}
			}
			return false;
		}


		void CheckBlockList ()
		{
			for (int i = 0; i < blocksActive.Count; i++) {
				// Removes at most one block per call. A block goes when the player is more than
				// one block height above it, or when it is more than 2.6 heights above the player;
				// with height 4 and the player at 20, that means below 16 or above 30.4.
				if (gameManager.Player.position.y > blocksActive [i].position.y + blockHeight) {

					Transform removedBlock = blocksActive [i];
					blocksActive.RemoveAt (i);
					removedBlock.gameObject.SetActive (false);
					break;
				} else if (gameManager.Player.position.y + blockHeight * 2.6f < blocksActive [i].position.y) {
					Transform removedBlock = blocksActive [i];
					blocksActive.RemoveAt (i);
					removedBlock.gameObject.SetActive (false);
					break;
				}
			}
		}

		bool CheckPoolCount ()
		{
			int count = 0;
			for (int i = 0; i < blocksActive.Count; i++) {
				if (blocksActive [i].gameObject.activeInHierarchy)
					count++;
			}

			// Both height ranges use the same limit of three active blocks.
			if (gameManager.Height < 7) {
				if (count >= 3)
					return true;
			} else if (count >= 3)
				return true;

			return false;
		}


		public void LineObstaclesMove ()
		{
			// Moves from the line's current position, not from the camera, so each call advances
			// it another yLineCollideShift.
			lineObstaclesCollide.position = new Vector3 (0, lineObstaclesCollide.position.y + yLineCollideShift, lineObstaclesCollide.position.z);
		}
	}
}
