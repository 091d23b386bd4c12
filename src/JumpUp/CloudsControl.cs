using System.Collections.Generic;
using UnityEngine;
namespace JumpUp
{
	/// <summary>
	/// Изменение порядка объекта и перемещение линии collider-a 
	/// </summary>
	public class CloudsControl : MonoBehaviour {
		private float cloudHight;
		private float yLineCollideShift;
		private float deltaClouds;
		
		public Transform cloudsContainer;
		public Transform lineCloudCollide;
		public Transform cloudExample;
		
		private List<Transform> cloudsList= new List<Transform>();
		private List<Vector3> cloudsInitPos = new List<Vector3>();
		
	// Use this for initialization
		void Awake () {
			// Clouds are kept in child order, and Start restores position i from cloudsInitPos[i].
			foreach (Transform cloud in cloudsContainer) {//берём список из клаудс контейнер -> от нижнего к верхнему
				cloudsList.Add(cloud);
			}
			cloudHight = cloudExample.GetComponent<BoxCollider2D>().size.y; //Высота_облака берём из Character of prefab 
			// These offsets are measured once against the camera and player, so each Start puts
			// the line and container back at the same relative spots.
			yLineCollideShift = lineCloudCollide.position.y - PersistentSingleton<GameManager>.Instance.MainCamera.position.y;
			deltaClouds = cloudsContainer.position.y - PersistentSingleton<GameManager>.Instance.Player.position.y;
			foreach (Transform cloud in cloudsList) {//берём список из клаудс контейнер -> от нижнего к верхнему
				cloudsInitPos.Add(cloud.localPosition);
			}
		}
		public void Start () {
			lineCloudCollide.position = new UnityEngine.Vector3(0.0f, PersistentSingleton<GameManager>.Instance.MainCamera.position.y + yLineCollideShift, lineCloudCollide.position.z);
			
			cloudsContainer.position = new UnityEngine.Vector3(cloudsContainer.position.x,  
		                                                          PersistentSingleton<GameManager>.Instance.Player.position.y + deltaClouds, cloudsContainer.position.z);
			for (int i = 0;  i < cloudsList.Count; i++) {
				cloudsList[i].localPosition = cloudsInitPos[i];
			}
		}
		/// <summary>
		/// Порядок изменения обьекта в update
		/// </summary>
		public void OrderCloudChange() {
			// These start values assume cloud heights between -100000 and 100000; with no clouds,
			// top and bottom stay null.
			float min = 100000; float max = -100000;
			Transform top= null;  
			Transform bottom = null;
			for (int i = 0;  i < cloudsList.Count; i++) {
				if (cloudsList[i].position.y < min) {
					min = cloudsList[i].position.y;
					bottom = cloudsList[i];
				}
				if (cloudsList[i].position.y > max) {		
					max = cloudsList[i].position.y;
					top = cloudsList[i];}
			}
			// The lowest cloud moves one cloud height above the highest, e.g. top at 12 with
			// height 4 puts it at 16.
			bottom.position = new UnityEngine.Vector3(bottom.position.x, top.position.y + cloudHight, bottom.position.z);
		}
		/// <summary>
		/// Передвижение линии collider облака в update
		/// </summary>
		public void LineCloudMove() {
			// Each call raises the line by yLineCollideShift from where it is now, e.g. 3 then 6,
			// and resets x to 0.
			lineCloudCollide.position = new UnityEngine.Vector3(0f, lineCloudCollide.position.y + yLineCollideShift, lineCloudCollide.position.z);
		}
	}
	
}
