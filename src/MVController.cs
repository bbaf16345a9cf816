using UnityEngine;

namespace MatchUp.UI
{
    /// <summary>
    /// Base of a view that shows one model object. SetModel stores the model and lets the view
    /// draw it again.
    /// </summary>
    public abstract class MVController : MonoBehaviour
    {
        public object m_model;

        public void SetModel(object a_model)
        {
            m_model = a_model;
            RefreshUI();
        }

        protected abstract void RefreshUI();
    }
}
