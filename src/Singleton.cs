using UnityEngine;

/// <summary>
/// Manager dùng chung, tạo khi dùng lần đầu
/// </summary>
public class ManagerSingleton<T> where T : class, new()
{
    private static T instance;

    public static T Instance
    {
        get
        {
            if (instance == null)
            {
                instance = new T();
            }
            return instance;
        }
    }
}

/// <summary>
/// MonoBehaviour dùng chung: đối tượng trong scene, hoặc tạo mới khi chưa có
/// </summary>
public class Singleton<T> : MonoBehaviour where T : Singleton<T>
{
    private static T instance;

    public static T Instance
    {
        get
        {
            if (instance == null)
            {
                instance = new GameObject(typeof(T).Name).AddComponent<T>();
            }
            return instance;
        }
    }

    private void Awake()
    {
        instance = (T)this;
    }
}
