using UnityEngine;
using UnityEngine.UI;

namespace Framework
{
    /// <summary>
    /// Moves the alpha of the Image on its object to 1 on FadeInAction and to 0 on FadeOutAction,
    /// a full fade taking the action's time.
    /// </summary>
    [RequireComponent(typeof(Image))]
    public class FadeImage : CoreBehaviour
    {
        public class FadeInAction : CoreAction
        {
            public float time;

            public FadeInAction(float time)
            {
                this.time = time;
            }
        }

        public class FadeOutAction : CoreAction
        {
            public float time;

            public FadeOutAction(float time)
            {
                this.time = time;
            }
        }

        private Image image;
        private float targetAlpha;
        private float speed;

        protected override void CoreAwake()
        {
            image = GetComponent<Image>();
            AddActionHandler<FadeInAction>(action => Fade(1, action.time));
            AddActionHandler<FadeOutAction>(action => Fade(0, action.time));
        }

        protected override void CoreUpdate()
        {
            Color color = image.color;
            color.a = Mathf.MoveTowards(color.a, targetAlpha, speed * Time.deltaTime);
            image.color = color;
        }

        private void Fade(float alpha, float time)
        {
            targetAlpha = alpha;
            speed = 1 / time;
        }
    }
}
