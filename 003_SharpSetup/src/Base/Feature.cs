/*
 * Models an installer feature tree. Each Feature holds its id, title, description, level, display,
 * cost and install state, plus conditions, components and child features kept in a
 * FeatureCollection. SetParent links a child into its parent's Children, and the collection's
 * string indexer searches the whole tree breadth-first by Id.
 */
namespace SharpSetup.Base {
    using System;
    using System.Globalization;
    using System.Collections.ObjectModel;
    using System.Collections.Generic;
    using SharpSetup.Properties;

    [Serializable]
    public class Feature {
        public Feature(string id, string title) {
            Id = id;
            Title = title;
            Children = new FeatureCollection();
            State = FeatureState.NotInstalled;
            ConditionList = new Collection<KeyValuePair<string, int>>();
            Components = new Collection<Component>();
        }

        /// <summary>
        /// With only an id, the title falls back to the id. Both constructors start with empty
        /// children, conditions and components, and set the state to NotInstalled.
        /// </summary>
        public Feature(string id) {
            Id = id;
            Title = id;
            Children = new FeatureCollection();
            State = FeatureState.NotInstalled;
            ConditionList = new Collection<KeyValuePair<string, int>>();
            Components = new Collection<Component>();
        }

        /// <summary>
        /// A second call throws MsiException, so through this method a feature joins only one
        /// parent's Children and is never added there twice.
        /// </summary>
        public void SetParent(Feature parent) {
            if (this.Parent != null) {
                throw new MsiException(
                string.Format(CultureInfo.CurrentCulture, PrivateResources.ParentAlreadySet)
                );
            }
            this.Parent = parent;
            this.Parent.Children.Add(this);
        }

        public FeatureCollection Children { get; internal set; }
        public string Id { get; set; }
        public string Title { get; set; }
        public string Description { get; set; }
        public int Level { get; set; }
        public int InitialLevel { get; set; }
        public Feature Parent { get; internal set; }
        public FeatureState State { get; set; }
        public int Cost { get; set; }
        public int Display { get; set; }
        public Collection<KeyValuePair<string, int>> ConditionList { get; internal set; }        
        public Collection<Component> Components { get; internal set; }
    }

    [Serializable]
    public class FeatureCollection : Collection<Feature> {
        /// <summary>
        /// Searches breadth-first from the top-level items through every descendant, so with
        /// duplicate ids the shallowest match wins. For [A(B), C(D)], looking up D visits A, C, B
        /// and then D. Returns null when no feature matches.
        /// </summary>
        public Feature this[string id] {
            get {
                Queue<Feature> queue = new Queue<Feature>();
                foreach (var i in this) {
                    queue.Enqueue(i);
                }

                while (queue.Count > 0) {
                    if (queue.Peek().Id == id) {
                        return queue.Peek();
                    }

                    foreach (var i in queue.Peek().Children) {
                        queue.Enqueue(i);
                    }

                    queue.Dequeue();
                }

                return null;
            }
        }
    }
}
