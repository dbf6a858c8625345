using System.Collections.Generic;

namespace SollaRix.Client.Extensions
{
    /// <summary>
    /// Класс для списков, который поддерживает свойство count.
    /// </summary>
    /// <typeparam name="T">Тип, для которого будет создан список.</typeparam>
    public class CustomList<T> : List<T>
    {
        /// <summary>
        /// Текущий элемент.
        /// </summary>
        private int _current;

        /// <summary>
        /// Конструктор - инициализирует список и текущий элемент по умолчанию.
        /// </summary>
        public CustomList()
        {
            // Count is tracked by hand and hides List<T>.Count, so it only stays right while
            // callers go through this type's Add, Remove and Clear.
            Count = 0;
            // -1 means "before the first element", so the first MoveNext lands on index 0.
            _current = -1;
        }

        /// <summary>
        /// Количество элементов в списке.
        /// </summary>
        public int Count { get; protected set; }

        /// <summary>
        /// Добавление элемента в список.
        /// </summary>
        /// <param name="item">Добавляемый элемент.</param>
        public new void Add(T item)
        {
            Count++;
            base.Add(item);
        }

        /// <summary>
        /// Removes only while the cursor is on a valid index. With the cursor at -1, for example
        /// right after Reset, nothing is removed and false is returned.
        /// </summary>
        public bool Remove(T item)
        {
            if (_current > -1 && _current < Count)
            {
                // Count drops only once the item is known to be present.
                int index = IndexOf(item);
                if (index < 0)
                    return false;
                Count--;

                // Stepping the cursor back when the current item or one before it is removed lets
                // the next MoveNext land on the element that moved into the next slot.
                if (index <= _current)
                    _current--;

                RemoveAt(index);
                return true;
            }

            return false;
        }

        /// <summary>
        /// Получить текущий элемент списка.
        /// </summary>
        /// <returns>Текущий элемент списка.</returns>
        public T GetCurrent()
        {
            // Throws when the cursor is -1 or past the end. Call it only after MoveNext has
            // returned true.
            return this[_current];
        }

        /// <summary>
        /// Перемещение к следующему элементу и возвращение результата операции.
        /// </summary>
        /// <returns>Результат операции - переход к следующему элементу или нет.</returns>
        public bool MoveNext()
        {
            // The bound is checked against the live Count on each call, so items added during
            // iteration are still visited.
            if (_current < Count - 1)
            {
                _current++;
                return true;
            }

            return false;
        }

        /// <summary>
        /// Сброс списка.
        /// </summary>
        public void Reset()
        {
            _current = -1;
        }

        /// <summary>
        /// Очистка списка.
        /// </summary>
        public new void Clear()
        {
            Count = 0;
            _current = -1;
            base.Clear();
        }
    }
}
