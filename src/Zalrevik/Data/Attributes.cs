/*
 * Marker attributes that carry no data and are placed on repository classes to choose a storage
 * form; DefaultRepositoryFactory checks PlayerPrefsRepositoryBean to attach a PlayerPrefs handler
 * to a key-value repository.
 */
using System;

namespace Zalrevik.Data {


    #region RepositoryFactory装载解析
    /// <summary>
    /// 基于内存保存的Repository实现（ 同 SQLite 的 key-value 形式）
    /// 实现仅在当前应用进程，退出时即失效
    /// </summary>
    [AttributeUsage(AttributeTargets.Class)]
    public class InMemRepositoryBean : Attribute {
    }

    /// <summary>
    /// 基于<code>PlayerPrefs</code>保存及加载
    /// </summary>
    [AttributeUsage(AttributeTargets.Class)]
    public class PlayerPrefsRepositoryBean : Attribute {
    }

    [AttributeUsage(AttributeTargets.Class)]
    public class ResourcesRepositoryBean : Attribute {
    }
    [AttributeUsage(AttributeTargets.Class)]
    public class PersistentDataPathRepositoryBean : Attribute {
    }

    #endregion
}
