// Stand-in of the Unity engine's scripting API, not the engine: there is no physics simulation, so
// bodies keep what is set on them, rays hit nothing, and the start delivers the physics messages.
namespace UnityEngine
{
    public class Rigidbody : Component
    {
        public Vector3 velocity;
        public Vector3 angularVelocity;

        public Vector3 position => this.transform.position;

        /// <summary>
        /// An empty body here, so velocity stays as set; Unity pushes the body away from
        /// explosionPosition.
        /// </summary>
        public void AddExplosionForce(float explosionForce, Vector3 explosionPosition, float explosionRadius, float upwardsModifier)
        {
        }
    }

    public class Collider : Component
    {
    }

    public class Collision
    {
        public readonly Collider collider;

        public Collision(Collider collider)
        {
            this.collider = collider;
        }
    }

    public struct LayerMask
    {
        public int value;

        public static implicit operator int(LayerMask mask) => mask.value;
    }

    public struct Ray
    {
    }

    public struct RaycastHit
    {
        public Collider collider;
        public Vector3 point;
    }

    public static class Physics
    {
        /// <summary>
        /// Always false here, hitting nothing; Unity tests the ray against the scene's colliders.
        /// </summary>
        public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance)
        {
            hitInfo = default(RaycastHit);
            return false;
        }

        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance, int layerMask)
        {
            hitInfo = default(RaycastHit);
            return false;
        }
    }

    public class Camera : Component
    {
        /// <summary>The camera added last.</summary>
        public static Camera main;
        public float fieldOfView = 60f;

        public Camera()
        {
            Camera.main = this;
        }

        public Ray ScreenPointToRay(Vector3 position) => new Ray();
    }

    public class Material
    {
        public Texture mainTexture;
        public Vector2 mainTextureOffset;
    }

    public class Renderer : Component
    {
        public Material material = new Material();
    }
}
