using System.Collections.Generic;
using System.ComponentModel;

namespace DraveNix.Utilities.ComponentModel {
    /// <summary>
    /// IContainer の機能を持つ Component。
    /// </summary>
    public class ContainerComponent : Component, IContainer {
        /// <summary>
        /// The inner container owns the components added here. Disposing this component disposes
        /// that container, which disposes each of them.
        /// </summary>
        private IContainer components;

        /// <summary>
        /// このコンテナに追加されたすべてのコンポーネント群を取得します。
        /// </summary>
        public ComponentCollection Components { get { return components.Components; } }

        /// <summary>
        /// 新しい ContainerComponent クラスのインスタンスを初期化します。
        /// </summary>
        public ContainerComponent() {
            InitializeComponent();
        }

        /// <summary>
        /// 新しい ContainerComponent クラスのインスタンスを初期化します。
        /// </summary>
        /// <param name="container">このインスタンスを所有するコンテナ</param>
        public ContainerComponent(IContainer container) {
            // Throws NullReferenceException for a null container. Once added, disposing the outer
            // container also disposes this component and everything it holds.
            container.Add(this);
            InitializeComponent();
        }

        /// <summary>
        /// コンポーネントをコンテナに追加し、コンポーネントに名前を割り当てます。
        /// </summary>
        /// <param name="component">コンテナに追加する Component</param>
        /// <param name="name">コンポーネントの名前。</param>
        public void Add(IComponent component, string name) {
            // Container.Add throws ArgumentException if another component in it already has this
            // name.
            components.Add(component, name);
        }

        /// <summary>
        /// コンポーネントをコンテナに追加します。
        /// </summary>
        /// <param name="component">コンテナに追加する Component</param>
        public void Add(IComponent component) {
            // A component sited in a different container is removed from that one first.
            components.Add(component);
        }

        /// <summary>
        /// コンポーネントをコンテナから削除します。
        /// </summary>
        /// <param name="component">削除するコンポーネント</param>
        public void Remove(IComponent component) {
            components.Remove(component);
        }

        /// <summary>
        /// コンポーネントで使用されているリソースのクリーンアップを行います。
        /// </summary>
        /// <param name="disposing">
        /// マネージ リソースとアンマネージ リソースを破棄する場合は、true で、マネージ リソースのみを破棄する場合は、false で指定します。
        /// </param>
        protected override void Dispose(bool disposing) {
            // The inner container is disposed before the base class runs its own disposal.
            if(disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent() {
            components = new Container();
        }
    }
}
