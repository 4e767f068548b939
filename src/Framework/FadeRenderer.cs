using UnityEngine;

namespace Framework
{
    /// <summary>
    /// Sets the alpha of its object's renderer colour at once (SetAlphaAction), or brings it to 1
    /// over a time (FadeInAction).
    /// </summary>
    [RequireComponent(typeof(Renderer))]
    public class FadeRenderer : CoreBehaviour
    {
        public class SetAlphaAction : CoreAction
        {
            public float alpha;

            public SetAlphaAction(float alpha)
            {
                this.alpha = alpha;
            }
        }

        public class FadeInAction : CoreAction
        {
            public float time;

            public FadeInAction(float time)
            {
                this.time = time;
            }
        }

        private Material material;
        private float speed;

        protected override void CoreAwake()
        {
            material = GetComponent<Renderer>().material;
            AddActionHandler<SetAlphaAction>(SetAlpha);
            AddActionHandler<FadeInAction>(action => speed = 1 / action.time);
        }

        protected override void CoreUpdate()
        {
            Color color = material.color;
            color.a = Mathf.MoveTowards(color.a, 1, speed * Time.deltaTime);
            material.color = color;
        }

        private void SetAlpha(SetAlphaAction action)
        {
            Color color = material.color;
            color.a = action.alpha;
            material.color = color;
            speed = 0;
        }
    }
}
