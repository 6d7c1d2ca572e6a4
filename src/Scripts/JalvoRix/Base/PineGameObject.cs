/*
 * Base behaviour that caches common components in Awake and offers a singleton helper. A subclass
 * that overrides Awake must call base.Awake, or the cached properties stay null.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class PineGameObject : MonoBehaviour {
    public Transform C_Transform { get; protected set; }
    public RectTransform C_RectTransform { get; protected set; }
    public SpriteRenderer C_SpriteRenderer { get; private set; }
    public Renderer C_Render { get; private set; }
    public Animator C_Animator { get; private set; }
    public Collider2D C_Collider2D { get; private set; }
    public Collider C_Collider { get; private set; }
    public ParticleSystem C_ParticleSystem { get; private set; }

    protected virtual void Awake() {
        C_Transform = transform as Transform;
        C_RectTransform = GetComponent<RectTransform>();
        C_SpriteRenderer = GetComponent<SpriteRenderer>();
        C_Render = GetComponent<Renderer>();
        C_Animator = GetComponent<Animator>();
        C_Collider2D = GetComponent<Collider2D>();
        C_Collider = GetComponent<Collider>();
        C_ParticleSystem = GetComponent<ParticleSystem>();
    }

    protected void CreateSingleton<T>(ref T instance, bool isDontDestroyOnUnload = false, bool isDeleteDuplicate = false) where T : class {
        // The second test catches a destroyed Unity object whose C# reference still exists,
        // because Unity's == reports it as null; such a stale instance gets replaced.
        if (instance == null || (instance is UnityEngine.Object unityObject && unityObject == null)) {
            instance = this as T;
            if (isDontDestroyOnUnload) {
                DontDestroyOnLoad(gameObject);
            }
        }
        else {
            // An instance already exists, so the newcomer is logged. It is destroyed through the
            // overridable DestroyPineGameObject only when isDeleteDuplicate is set.
            Debug.Log("<>==### Duplicate Singleton ###==<>: " + gameObject.name + " isDeleteDuplicate: " + isDeleteDuplicate);
            if (isDeleteDuplicate) {
                DestroyPineGameObject();
            }
        }
    }

    public virtual void DestroyPineGameObject(float delay = 0f) {
        Destroy(gameObject, delay);
    }
}
