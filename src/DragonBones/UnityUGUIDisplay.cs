/*
 * A UGUI graphic that draws a mesh supplied from outside instead of building its own geometry.
 * OnPopulateMesh leaves the generated mesh empty. The CanvasRenderer is given sharedMesh in the
 * PreRender pass of Rebuild, unless it is culled, and again on every Update. Setting texture marks
 * the material dirty so that mainTexture is read again.
 */
namespace DragonBones
{
    /// <summary>
    /// - Unity UGUI (ngui is not support, ugui uses the mesh cannot generate the light rendering units).
    /// - UGUI display render component.
    /// @version DragonBones 4.5
    /// @language en_US
    /// </summary>
    /// <summary>
    /// - Unity UGUI 显示渲染组件。
    /// @version DragonBones 4.5
    /// @language zh_CN
    /// </summary>
    [UnityEngine.DisallowMultipleComponent]
    [UnityEngine.ExecuteInEditMode]
    [UnityEngine.RequireComponent(typeof(UnityEngine.CanvasRenderer), typeof(UnityEngine.RectTransform))]
    public class UnityUGUIDisplay : UnityEngine.UI.MaskableGraphic
    {
        /// <summary>
        /// Drawn as it is. Nothing in this class fills or changes it, so it must be assigned from
        /// outside.
        /// </summary>
        [UnityEngine.HideInInspector]
        public UnityEngine.Mesh sharedMesh;

        private UnityEngine.Texture _texture;

        public UnityUGUIDisplay()
        {
        }

        public override UnityEngine.Texture mainTexture
        {
            get
            {
                // Falls back to the material's own texture until a texture has been assigned.
                return _texture == null ? material.mainTexture : _texture;
            }
        }

        public UnityEngine.Texture texture
        {
            get
            {
                return _texture;
            }

            set
            {
                // Assigning the same texture again returns early and skips a material rebuild.
                if (_texture == value)
                {
                    return;
                }
                
                _texture = value;
                SetMaterialDirty();
            }
        }

        protected override void OnPopulateMesh(UnityEngine.UI.VertexHelper vh)
        {
            // Clears the vertices so the canvas builds no geometry of its own. The visible shape
            // comes only from sharedMesh.
            vh.Clear();
        }

        public override void Rebuild(UnityEngine.UI.CanvasUpdate update)
        {
            base.Rebuild(update);

            // A culled renderer keeps its current mesh, and the work is skipped.
            if (canvasRenderer.cull)
            {
                return;
            }

            if (update == UnityEngine.UI.CanvasUpdate.PreRender)
            {
                canvasRenderer.SetMesh(sharedMesh);
            }
        }

        private void Update()
        {
            // Pushes the mesh on each frame as well as on canvas rebuilds, so changes made to it
            // between rebuilds still appear.
            canvasRenderer.SetMesh(sharedMesh);
        }
    }
}
