using System;
using System.Collections.Generic;

namespace C1.Word.Canvas
{
    /// <summary>
    /// Represents a collection of DrawingShape.
    /// </summary>
    public class ShapeCollection : System.Collections.ObjectModel.Collection<DrawingShape>
    {
        private IShapeContainer m_owner;
        private SortedList<int, DrawingShape> m_shapes;

        internal ShapeCollection(IShapeContainer owner)
        {
            this.m_shapes = new SortedList<int, DrawingShape>();
            this.m_owner = owner;
        }

        /// <summary>
        /// Gets the Shape object to which this collection belongs.
        /// </summary>
        public IShapeContainer Owner
        {
            get { return m_owner; }
        }

        /// <summary>
        /// Searches for the specified DrawingShape using the unique ID and returns the zero-based index of the occurrence within the entire ShapeCollection.
        /// </summary>
        /// <param name="id">The unique ID of the DrawingShape object to locate.</param>
        /// <returns>The zero-based index of the occurrence of item within the entire ShapeCollection, if found; otherwise, -1.</returns>
        public int IndexOf(int id)
        {
            if (m_shapes.ContainsKey(id))
            {
                return base.IndexOf(m_shapes[id]);
            }
            return -1;
        }

        /// <summary>
        /// Removes the first occurrence of a specific DrawingShape from the ShapeCollection with the specified unique ID.
        /// </summary>
        /// <param name="id">The unique ID of the DrawingShape object to remove from the ShapeCollection.</param>
        /// <returns>Returns a value indicating whether the DrawingShape instance with the specified ID has been found.</returns>
        public bool Remove(int id)
        {
            if (m_shapes.ContainsKey(id))
                return base.Remove(m_shapes[id]);
            else
                return false;
        }

        /// <summary>
        /// Creates a copy of the ShapeCollection that belongs to the specified container.
        /// </summary>
        /// <param name="container">The container that owns the copy.</param>
        /// <returns>A new ShapeCollection holding clones of the shapes.</returns>
        public ShapeCollection Clone(IShapeContainer container)
        {
            ShapeCollection clone = new ShapeCollection(container);
            foreach (DrawingShape shape in this)
            {
                clone.Add(shape.Clone());
            }
            return clone;
        }

        private void CheckItem(DrawingShape item)
        {
            if (item == null)
                throw new ArgumentNullException();
            if (m_shapes.ContainsKey(item.Id))
                throw new ArgumentException(Strings.Errors.ExistShape);
            item.Owner = m_owner;
        }

        /// <summary>
        /// Inserts a DrawingShape into the ShapeCollection at the specified index.
        /// </summary>
        /// <param name="index">The zero-based index at which item should be inserted.</param>
        /// <param name="item">The DrawingShape to insert.</param>
        /// <exception cref="System.ArgumentNullException"><paramref name="item"/> is null.</exception>
        /// <exception cref="System.ArgumentException">item's ID exists in ShapeCollection.</exception>
        protected override void InsertItem(int index, DrawingShape item)
        {
            CheckItem(item);
            base.InsertItem(index, item);
            m_shapes.Add(item.Id, item);
        }

        /// <summary>
        /// Replaces the DrawingShape at the specified index.
        /// </summary>
        /// <param name="index">The zero-based index of the DrawingShape to replace.</param>
        /// <param name="item">The new value for the DrawingShape at the specified index.</param>
        /// <exception cref="System.ArgumentNullException"><paramref name="item"/> is null.</exception>
        /// <exception cref="System.ArgumentException">item's ID exists in ShapeCollection.</exception>
        protected override void SetItem(int index, DrawingShape item)
        {
            CheckItem(item);
            int id = this.Items[index].Id;
            if (m_shapes.ContainsKey(id))
            {
                m_shapes.Remove(id);
            }
            base.SetItem(index, item);
            m_shapes.Add(item.Id, item);
        }

        /// <summary>
        /// Removes the element at the specified index of the ShapeCollection.
        /// </summary>
        /// <param name="index">The zero-based index of the element to remove.</param>
        protected override void RemoveItem(int index)
        {
            int id = this.Items[index].Id;
            base.RemoveItem(index);
            if (m_shapes.ContainsKey(id))
            {
                m_shapes.Remove(id);
            }
        }

        /// <summary>
        /// Removes all elements from the ShapeCollection.
        /// </summary>
        protected override void ClearItems()
        {
            base.ClearItems();
            m_shapes.Clear();
        }
    }
}
