using UnityEngine;

namespace HopIn
{
    /// <summary>
    /// Background layers that follow the camera, each at its own rate
    /// </summary>
    public class Parallax : MonoBehaviour
    {
        public Transform[] layers;
        /// <summary>
        /// Share of the camera's motion each layer follows, 0 to 1
        /// </summary>
        public float[] rates;

        private Transform cameraTr;
        private Vector3[] initPos;
        private float cameraInitX;
        private float lastCameraX;

        void Awake()
        {
            cameraTr = GetComponent<GameManager>().mainCamera.transform;
            cameraInitX = lastCameraX = cameraTr.position.x;
            initPos = new Vector3[layers.Length];
            for (int i = 0; i < layers.Length; i++)
                initPos[i] = layers[i].position;
        }

        void LateUpdate()
        {
            for (int i = 0; i < layers.Length; i++)
                layers[i].position += Vector3.right * (cameraTr.position.x - lastCameraX) * rates[i];
            lastCameraX = cameraTr.position.x;
        }

        /// <summary>
        /// Layers back where they were against the camera at start
        /// </summary>
        public void ChangeRigid()
        {
            for (int i = 0; i < layers.Length; i++)
                layers[i].position = initPos[i] + Vector3.right * (cameraTr.position.x - cameraInitX);
            lastCameraX = cameraTr.position.x;
        }
    }
}
