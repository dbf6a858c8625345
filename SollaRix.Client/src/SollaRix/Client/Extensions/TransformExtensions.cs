using System.Collections.Generic;
using UnityEngine;

namespace SollaRix.Client.Extensions
{
    /// <summary>
    /// Расширяющий класс для структуры трансформации.
    /// </summary>
    public static class TransformExtensions
    {
        /// <summary>
        /// Расширяющие метод для уничтожения дочерних объектов.
        /// </summary>
        /// <param name="parentTransform"><see cref="Transform"/> родительского объекта.</param>
        public static void DestroyChildren(this Transform parentTransform)
        {
            if (parentTransform.childCount <= 0)
            {
                return;
            }

            // Iterates backward so that detaching a child does not shift the indexes still to be
            // visited.
            for (var childIndex = parentTransform.childCount - 1; childIndex >= 0; childIndex--)
            {
                if (parentTransform.childCount <= 0)
                {
                    break;
                }

                var child = parentTransform.GetChild(childIndex);
                // The child is detached first so that childCount drops right away, since
                // Object.Destroy only takes effect at the end of the frame.
                child.parent = null;
                child.gameObject.Destroy();
            }
        }

        /// <summary>
        /// Расширяющий метод для уничтожения <see cref="GameObject"/>.
        /// </summary>
        /// <param name="obj">Игровой объект <see cref="GameObject"/>.</param>
        public static void Destroy(this Object obj)
        {
            // Uses Unity's overloaded null check, so objects that are already destroyed are
            // skipped too.
            if (obj == null)
            {
                return;
            }

            // Object.Destroy is not allowed in edit mode, so the editor, including play mode in
            // the editor, destroys immediately.
            if (Application.isEditor)
            {
                Object.DestroyImmediate(obj);
            }
            else
            {
                Object.Destroy(obj);
            }
        }

        /// <summary>
        /// Расширяющий метод, запрещающий уничтожение объекта при загрузке сцены.
        /// </summary>
        /// <param name="obj">Игровой объект <see cref="GameObject"/>.</param>
        /// <returns>Возвращает <see cref="GameObject"/>.</returns>
        public static Object DontDestroyOnLoad(this Object obj)
        {
            Object.DontDestroyOnLoad(obj);
            return obj;
        }

        /// <summary>
        /// Расширяющий метод, запрещающий уничтожение объекта при загрузке сцены.
        /// </summary>
        /// <typeparam name="T"><see cref="GameObject"/> игрового объекта.</typeparam>
        /// <param name="obj">Объект T.</param>
        /// <returns>Возвращает объект T.</returns>
        public static T DontDestroyOnLoad<T>(this T obj) where T : Object
        {
            Object.DontDestroyOnLoad(obj);
            return obj;
        }

        /// <summary>
        /// Расширяющий метод для включения или отключения компонентов.
        /// </summary>
        /// <param name="behaviours">Компоненты <see cref="Behaviour"/>.</param>
        /// <param name="enabled">Переменная типа <see cref="bool"/>. если true, то компоненты включаются.</param>
        public static void SetEnabled(this IEnumerable<Behaviour> behaviours, bool enabled)
        {
            if (behaviours == null)
                return;

            foreach (var behaviour in behaviours)
            {
                if (behaviour != null)
                {
                    behaviour.enabled = enabled;
                }
            }
        }
    }
}
