/*
 * Gives Unity mesh components lazily cached access to their Transform, MeshRenderer and
 * MeshFilter, looking each up with GetComponent only when first needed or when the cached
 * reference is gone.
 */
namespace GAFInternal.Core
{
    using UnityEngine;

    /// <summary>
    /// These attributes make Unity add a MeshRenderer and MeshFilter when this component is added,
    /// so the getters below have something to find.
    /// </summary>
    [RequireComponent(typeof(MeshRenderer))]
    [RequireComponent(typeof(MeshFilter))]
    [AddComponentMenu("")]
    public class GAFBehaviour : MonoBehaviour
    {
        Transform m_CachedTransform;
        public Transform cachedTransform
        {
            get
            {
                // Unity's bool check is false for both null and destroyed objects, so a destroyed
                // cached component triggers a fresh lookup.
                if (!m_CachedTransform)
                    m_CachedTransform = this.GetComponent<Transform>();

                return m_CachedTransform;
            }
        }

        MeshRenderer m_CachedRenderer;
        public MeshRenderer cachedRenderer
        {
            get
            {
                if (!m_CachedRenderer)
                    m_CachedRenderer = this.GetComponent<MeshRenderer>();

                return m_CachedRenderer;
            }
        }

        MeshFilter m_CachedFilter;
        public MeshFilter cachedFilter
        {
            get
            {
                if (!m_CachedFilter)
                    m_CachedFilter = this.GetComponent<MeshFilter>();

                return m_CachedFilter;
            }
        }
    }
}
