/*
 * Moves one property of a UI or sprite object between three configured states with DOTween: a show
 * start, a show target and a hide value. It can also snap the property to any of these states at
 * once. Show tweens from the start value to the target, and Hide tweens from the target to the
 * hide value. When a tween completes, TweenOver runs the callback and event, sets rootTarget
 * active or inactive, and can chain other tweens by name. Enabled instances register in a shared
 * static list, so the static helpers can drive every instance that has the same tweenName. The
 * Update*Value methods copy the live property back into the configured fields.
 */
using UnityEngine;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine.UI;
using UnityEngine.Events;
using System;

namespace milaTor.Widget
{
    /// <summary>
    /// Each instance animates only the property chosen by tweenType; the state fields for the other
    /// modes are ignored, though they are still copied and serialised.
    /// </summary>
    public class UITween : MonoBehaviour
    {
        /// <summary>
        /// Chooses which property Show, Hide, the snap methods and the Update*Value methods touch.
        /// The options are anchored or local position, scale, local Euler angles, sizeDelta,
        /// Graphic or SpriteRenderer colour, CanvasGroup alpha, Image fillAmount, or a position
        /// along colorGradient.
        /// </summary>
        public enum UITweenType
        {
            uiPosition,//位移
            uiScale,//缩放
            uiRotate,//旋转,
            uiRectTransfrom,
            uiColor,
            CanvasGroupAlpha,
            FillAmount,
            uiColorGradient,
        }
        public UITweenType tweenType;
        /// <summary>
        /// Group key. The static string overloads of ShowTween, HideTween, SetTweenShow,
        /// SetTweenTarget and SetTweenHide match it exactly, and they ignore a null or empty key
        /// without doing anything.
        /// </summary>
        public string tweenName;
        /// <summary>
        /// Durations in seconds for the show and hide tweens. The matching delay runs before the
        /// tween starts, and it also delays the message sent to this GameObject.
        /// </summary>
        public float showTime = 0.5f;
        public float hideTime = 0.5f;
        public float showDelayTime;
        public float hideDelayTime;
        /// <summary>
        /// Used only when useShowAnmation is false; when that flag is set, showAnimationCurve is
        /// passed to SetEase instead.
        /// </summary>
        public Ease showEase = Ease.Linear;
        public AnimationCurve showAnimationCurve = new AnimationCurve();
        /// <summary>
        /// Custom ease for the hide tween, used in place of hideEase when useHideAnmation is set.
        /// </summary>
        public AnimationCurve hideAnimationgCurve = new AnimationCurve();
        public bool useShowAnmation = false;
        public bool useHideAnmation = false;
        public Ease hideEase = Ease.Linear;
        /// <summary>
        /// When true, tweens and most delayed calls run on unscaled time, so they keep moving while
        /// Time.timeScale is 0, for example in a paused menu.
        /// </summary>
        public bool ignoreTimeScale = true;

        /// <summary>
        /// Loop counts passed to SetLoops; 1 plays once. With 2 and LoopType.Yoyo, a show goes
        /// start, target, start. In DOTween -1 loops forever, so OnComplete, and with it TweenOver,
        /// would never run.
        /// </summary>
        public int showLoopTime = 1;
        public int hideLoopTime = 1;

        public LoopType showLoopType = LoopType.Restart;
        public LoopType hideLoopType = LoopType.Restart;

        /// <summary>
        /// autoPlay runs Show on this instance in Start. autoPlayThisID instead shows every
        /// registered instance that shares tweenName, including this one.
        /// </summary>
        public bool autoPlay;
        public bool autoPlayThisID;

        /// <summary>
        /// Set when Show or Hide builds a tween. Cleared by TweenOver or by any snap method.
        /// GetIsTweening reads it for every instance with a given name.
        /// </summary>
        public bool isTweening;//是否是正在tween
        /// <summary>
        /// When true, no start value is written before tweening, and SetRelative turns the target
        /// into an offset from the current value. For example, a showTargetPosition of (0,100,0)
        /// moves the object up 100 units from wherever it is.
        /// </summary>
        public bool isRelated;//是否是相对的

        /// <summary>
        /// Makes uiPosition use transform.localPosition instead of
        /// RectTransform.anchoredPosition3D. GetPositionValue follows the same choice, so captured
        /// and tweened values stay in the same space.
        /// </summary>
        public bool isTransfromPosition;

        /// <summary>
        /// Colour modes read and write SpriteRenderer.color when this is set, and Graphic.color
        /// otherwise.
        /// </summary>
        public bool isSprite;

        /// <summary>
        /// Logical state. Show and SetTarget set isShow; Hide and SetHide set isHide. SetActive and
        /// TweenOver branch on these flags, and callers passing ingorePreState=false skip instances
        /// already in the requested state.
        /// </summary>
        public bool isShow;
        public bool isHide;

        /// <summary>
        /// Turns on chaining in TweenOver. After a show finishes, the instances named in
        /// ShowOverNextIDToPlayer are shown, or hidden if showOverIsUseShow is false; after a hide,
        /// the HideOver* fields do the same. An empty name turns that branch off.
        /// </summary>
        public bool useTweenOverCall;
        /// <summary>
        /// When true and isRelated is false, Hide first snaps the property to the show target, so
        /// the hide always starts from the fully shown pose.
        /// </summary>
        public bool isHideFromTarget = true;
        public string ShowOverNextIDToPlayer = string.Empty;
        public string HideOverNextIDToPlayer = string.Empty;
        public float ShowOverNextIDToPlayerDelay;
        public float HideOverNextIDToPlayerDelay;
        public bool showOverIsUseShow = true;
        public bool HideOverIsUseShow = true;

        /// <summary>
        /// Position states; the value space depends on isTransfromPosition. UpdateShowStartValue,
        /// UpdateTargetValue and UpdateHideValue fill these from the live object.
        /// </summary>
        public Vector3 showStartPosition;
        public Vector3 showTargetPosition;
        public Vector3 hidePosition;

        /// <summary>
        /// Euler angles in degrees, written to localEulerAngles and tweened with DOLocalRotate.
        /// </summary>
        public Vector3 showStartAngle;
        public Vector3 showTargetAngle;
        public Vector3 hideAngle;

        public Vector3 showStartScale;
        public Vector3 showTargetScale;
        public Vector3 hideScale;

        /// <summary>
        /// sizeDelta values. With stretched anchors these are offsets relative to the anchor
        /// rectangle, not absolute sizes.
        /// </summary>
        public Vector2 showStartSize;
        public Vector2 showTargetSize;
        public Vector2 hideSize;


        /// <summary>
        /// Full RGBA colours, so a start colour with alpha 0 keeps the graphic invisible until the
        /// tween moves it.
        /// </summary>
        public Color showStartColor;
        public Color showTargetColor;
        public Color hideColor;

        [SerializeField]
        public Gradient colorGradient = new Gradient();

        /// <summary>
        /// CanvasGroup alpha values, normally between 0 and 1; alpha on the group multiplies every
        /// child graphic.
        /// </summary>
        public float startAlpha;
        public float showTargetAlpha;
        public float hideAlpha;

        /// <summary>
        /// Image.fillAmount values between 0 and 1. They only change the picture when the Image
        /// type is Filled.
        /// </summary>
        public float startFillAmont;
        public float showTargetFillAmont;
        public float hideFillAmont;

        /// <summary>
        /// Position on colorGradient that the uiColorGradient mode tweens. The three ranges below
        /// are its start, target and hide positions.
        /// </summary>
        [Range(0f, 1f)]
        public float currentGradient;

        [Range(0f, 1f)]
        public float showStartColorGradient;

        [Range(0f, 1f)]
        public float showTargetColorGradient;

        [Range(0f, 1f)]
        public float hideColorGradient;

        /// <summary>
        /// Active state that SetActive applies to rootTarget: showActive once shown, hideActive
        /// once hidden. With the defaults, the root stays visible after showing and is switched off
        /// after hiding.
        /// </summary>
        public bool showActive = true;
        public bool hideActive;

        /// <summary>
        /// Switched on at the start of Show and Hide, then set by SetActive. If it is this
        /// GameObject or one of its parents, deactivating it disables this component. OnDisable
        /// then removes it from the name registry until it is enabled again.
        /// </summary>
        public GameObject rootTarget;

        private UITween m_handler = null;

        #region events
        /// <summary>
        /// TweenStartEvent fires after the show delay and straight away from SetShow.
        /// TweenOverEvent fires from TweenOver and SetHide. Hide never fires the start event.
        /// </summary>
        [SerializeField]
        public UnityEvent TweenStartEvent = new UnityEvent();
        [SerializeField]
        public UnityEvent TweenOverEvent = new UnityEvent();
        #endregion

        /// <summary>
        /// One-shot callback: the next TweenOver runs it and then clears it. PerformOnHideTweens
        /// sets it just before hiding.
        /// </summary>
        public Action OverCallBack = null;

        public static bool ShowDebug = true;


        public UITween GetTweenHandler()
        {
            return m_handler;
        }
        /// <summary>
        /// Clears isTweening, which may have been serialised as true, and applies the serialised
        /// isShow/isHide to rootTarget before any tween runs.
        /// </summary>
        void Awake()
        {
            isTweening = false;
            //这里主要设置自身的
            SetActive();
        }
        /// <summary>
        /// If both flags are set, this instance's Show runs twice in the same frame: once directly
        /// and once through the name lookup.
        /// </summary>
        void Start()
        {
            if (autoPlay)
            {
                Show();
            }

            if (autoPlayThisID)
            {
                UITween.ShowTween(tweenName);
            }
        }

        /// <summary>
        /// Registry of enabled instances, shared by all UITween objects. In play mode the static
        /// name lookups search only this list, so disabled or inactive objects are never reached by
        /// name.
        /// </summary>
        private static List<UITween> totalTweenList = new List<UITween>();
        /// <summary>
        /// Disabled instances leave the registry. A UI switched off through rootTarget therefore
        /// cannot be shown again by name until something re-enables it.
        /// </summary>
        void OnDisable()
        {
            RemoveTweenFromList(this);
        }

        /// <summary>
        /// The Contains check in AddTweenToList keeps each instance in the list at most once, even
        /// if it is enabled repeatedly.
        /// </summary>
        void OnEnable()
        {
            AddTweenToList(this);
        }


        /// <summary>
        /// Component caches filled lazily by the getters below. A cache stays null if its component
        /// is missing, and its getter then calls GetComponent again on every call.
        /// </summary>
        private RectTransform rectTransform;
        private Graphic image;
        private Image _uiImage;
        private CanvasGroup canvasGroup;

        private SpriteRenderer spriteRenderer;

        /// <summary>
        /// Applies showActive or hideActive to rootTarget according to isShow/isHide. With neither
        /// flag set nothing changes, and without a rootTarget the call does nothing. Example: after
        /// Hide completes with hideActive=false, isHide is true, so rootTarget is deactivated.
        /// </summary>
        void SetActive()
        {
            if (rootTarget)
            {
                if (isShow)
                {
                    if (showActive)
                    {
                        rootTarget.SetActive(true);
                    }
                    else
                    {
                        rootTarget.SetActive(false);
                    }
                }

                if (isHide)
                {
                    if (hideActive)
                    {
                        rootTarget.SetActive(true);
                    }
                    else
                    {
                        rootTarget.SetActive(false);
                    }
                }
            }
        }
        /// <summary>
        /// Returns null on objects without a RectTransform. The uiPosition mode (without
        /// isTransfromPosition) and the uiRectTransfrom mode need one.
        /// </summary>
        public RectTransform GetRectTrandform()
        {
            if (rectTransform == null)
            {
                rectTransform = GetComponent<RectTransform>();
            }
            return rectTransform;
        }
        /// <summary>
        /// Graphic is the base of UI components such as Image and Text, so uiColor works on any of
        /// them.
        /// </summary>
        public Graphic GetImage()
        {
            if (image == null)
            {
                image = GetComponent<Graphic>();
            }
            return image;
        }
        /// <summary>
        /// Needed only for fillAmount, which exists on Image and not on the general Graphic.
        /// </summary>
        public Image GetUIImage()
        {
            if (_uiImage == null)
            {
                _uiImage = GetComponent<Image>();
            }
            return _uiImage;
        }

        /// <summary>
        /// Sends colour reads and writes to the SpriteRenderer or the Graphic according to
        /// isSprite. The gradient tween writes through it on every update.
        /// </summary>
        public Color uIComponentColor
        {
            get { return isSprite ? GetSpriteRender().color : GetImage().color; }
            set
            {
                if (!isSprite)
                {
                    GetImage().color = value;
                }
                else
                {
                    GetSpriteRender().color = value;
                }
            }
        }

        /// <summary>
        /// Samples colorGradient at currentGradient and applies the result. For example, with a
        /// black-to-white gradient and currentGradient 0.5, the colour becomes mid grey.
        /// </summary>
        public void UpdateCurrentGradientColorValue()
        {
            uIComponentColor = colorGradient.Evaluate(currentGradient);
        }

        public CanvasGroup GetCanvasGroup()
        {
            if (canvasGroup == null)
            {
                canvasGroup = GetComponent<CanvasGroup>();
            }
            return canvasGroup;
        }

        /// <summary>
        /// Ensures a CanvasGroup exists for the CanvasGroupAlpha mode. The newly added component is
        /// picked up by the cache on the next GetCanvasGroup call.
        /// </summary>
        public void CheckAndAddCanvasGroup()
        {
            if (GetCanvasGroup() == null)
            {
                this.gameObject.AddComponent<CanvasGroup>();
            }
        }


        public SpriteRenderer GetSpriteRender()
        {
            if (spriteRenderer == null)
            {
                spriteRenderer = GetComponent<SpriteRenderer>();
            }
            return spriteRenderer;
        }
        /// <summary>
        /// Plays the show leg. It forces rootTarget on so the animation is visible, marks the state
        /// as shown, schedules the message and start event after showDelayTime, resets to the start
        /// value unless relative, and tweens to the target. TweenOver runs after the last loop.
        /// Example: showDelayTime 0.3 and showTime 0.5 give the message and start event at 0.3 s
        /// and the target at 0.8 s.
        /// </summary>
        public void Show()
        {

            LogInfo(Show);

            if (rootTarget)
            {
                rootTarget.SetActive(true);
            }
            isShow = true;
            isHide = false;

            // The null check uses Unity's destroyed-object comparison, so the message is skipped
            // if this component is destroyed during the delay. The message goes to every
            // MonoBehaviour on this GameObject, and it is no error if none of them handles it.
            DOVirtual.DelayedCall(showDelayTime, () =>
            {
                if (this != null)
                {
                    this.SendMessage("YILIUIShow", SendMessageOptions.DontRequireReceiver);
                }

            }, ignoreTimeScale);

            // Unlike the message above, this delay always runs on unscaled time, whatever
            // ignoreTimeScale says, so the two can drift apart while timeScale is not 1.
            DOVirtual.DelayedCall(showDelayTime, () =>
            {
                DoTweenStartEvent();
            }, true);

            // Stays null when tweenType is CanvasGroupAlpha and there is no CanvasGroup. In that
            // case no tween runs, TweenOver is never reached and isTweening keeps its old value.
            Tweener tweener = null;

            switch (tweenType)
            {
                case UITweenType.uiPosition:
                    {
                        if (!isTransfromPosition)
                        {
                            if (!isRelated)
                            {
                                // The start value is written immediately, so the object jumps to
                                // it even while the delay is still counting down.
                                GetRectTrandform().anchoredPosition3D = showStartPosition;
                            }
                            // Order of the chain: SetDelay holds the start, SetLoops repeats,
                            // SetUpdate picks scaled or unscaled time, SetRelative turns the
                            // target into an offset, and OnComplete calls TweenOver once after the
                            // final loop.
                            tweener = GetRectTrandform().DOAnchorPos3D(showTargetPosition, showTime).SetDelay(showDelayTime).SetLoops(showLoopTime, showLoopType).SetUpdate(ignoreTimeScale).SetRelative(isRelated).OnComplete(TweenOver);
                            isTweening = true;
                        }
                        else
                        {
                            if (!isRelated)
                            {
                                transform.localPosition = showStartPosition;
                            }
                            tweener = transform.DOLocalMove(showTargetPosition, showTime).SetDelay(showDelayTime).SetLoops(showLoopTime, showLoopType).SetUpdate(ignoreTimeScale).SetRelative(isRelated).OnComplete(TweenOver);
                            isTweening = true;
                        }


                    }

                    break;
                case UITweenType.uiRotate:
                    {
                        if (!isRelated)
                        {
                            // DOLocalRotate uses its default mode here, which takes the shortest
                            // route. A target of 350 from 0 therefore turns -10 degrees rather
                            // than +350.
                            transform.localEulerAngles = showStartAngle;
                        }
                        tweener = transform.DOLocalRotate(showTargetAngle, showTime).SetDelay(showDelayTime).SetLoops(showLoopTime, showLoopType).SetUpdate(ignoreTimeScale).SetRelative(isRelated).OnComplete(TweenOver);
                        isTweening = true;
                    }
                    break;
                case UITweenType.uiScale:
                    {
                        if (!isRelated)
                        {
                            transform.localScale = showStartScale;
                        }
                        tweener = transform.DOScale(showTargetScale, showTime).SetDelay(showDelayTime).SetLoops(showLoopTime, showLoopType).SetUpdate(ignoreTimeScale).SetRelative(isRelated).OnComplete(TweenOver);
                        isTweening = true;

                    }
                    break;
                case UITweenType.uiRectTransfrom:
                    {
                        if (!isRelated)
                        {
                            GetRectTrandform().sizeDelta = showStartSize;
                        }
                        // The start and target are sizeDelta values, so the visible size also
                        // depends on the anchors and the parent's size.
                        tweener = GetRectTrandform().DOSizeDelta(showTargetSize, showTime).SetDelay(showDelayTime).SetLoops(showLoopTime, showLoopType).SetUpdate(ignoreTimeScale).SetRelative(isRelated).OnComplete(TweenOver);
                        isTweening = true;
                    }
                    break;
                case UITweenType.uiColor:
                    {
                        if (!isSprite)
                        {
                            if (!isRelated)
                            {
                                // The start colour is written with its alpha, so it can also act
                                // as a fade-in start.
                                GetImage().color = showStartColor;
                            }
                            tweener = GetImage().DOColor(showTargetColor, showTime).SetDelay(showDelayTime).SetLoops(showLoopTime, showLoopType).SetUpdate(ignoreTimeScale).SetRelative(isRelated).OnComplete(TweenOver);
                            isTweening = true;
                        }
                        else
                        {
                            if (!isRelated)
                            {
                                GetSpriteRender().color = showStartColor;
                            }
                            tweener = GetSpriteRender().DOColor(showTargetColor, showTime).SetDelay(showDelayTime).SetLoops(showLoopTime, showLoopType).SetUpdate(ignoreTimeScale).SetRelative(isRelated).OnComplete(TweenOver);
                            isTweening = true;
                        }

                    }
                    break;
                case UITweenType.CanvasGroupAlpha:
                    {
                        // Skips the whole mode when no CanvasGroup exists. Update*Value adds one,
                        // but this method does not.
                        if (GetCanvasGroup())
                        {
                            if (!isRelated)
                            {
                                GetCanvasGroup().alpha = startAlpha;
                            }
                            tweener = GetCanvasGroup().DOFade(showTargetAlpha, showTime).SetDelay(showDelayTime).SetLoops(showLoopTime, showLoopType).SetUpdate(ignoreTimeScale).SetRelative(isRelated).OnComplete(TweenOver);
                            isTweening = true;
                        }
                    }
                    break;
                case UITweenType.FillAmount:
                    {
                        if (!isRelated)
                        {
                            // Expects an Image on this GameObject. Show does not check for one
                            // first.
                            GetUIImage().fillAmount = startFillAmont;
                        }
                        tweener = GetUIImage().DOFillAmount(showTargetFillAmont, showTime).SetDelay(showDelayTime).SetLoops(showLoopTime, showLoopType).SetUpdate(ignoreTimeScale).SetRelative(isRelated).OnComplete(TweenOver);
                        isTweening = true;
                    }
                    break;
                case UITweenType.uiColorGradient:
                    {
                        if (!isRelated)
                        {
                            // GradientValue stores the start position and also paints the matching
                            // colour, so the colour during the delay is the start colour.
                            GradientValue = showStartColorGradient;
                        }
                        // DOTween.To tweens the float currentGradient itself. SetId(this) tags the
                        // tween with this component, so DOTween.Kill(this) in the snap methods can
                        // stop it. OnUpdate repaints each frame: with start 0, target 1 and a
                        // linear ease, halfway through the colour is colorGradient.Evaluate(0.5).
                        tweener = DOTween.To(() => this.currentGradient, x => this.currentGradient = x, this.showTargetColorGradient, this.showTime).SetId(this).OnUpdate(() =>
                        {
                            this.UpdateCurrentGradientColorValue();
                        }).SetDelay(showDelayTime).SetLoops(showLoopTime, showLoopType).SetUpdate(ignoreTimeScale).SetRelative(isRelated).OnComplete(TweenOver);
                        isTweening = true;
                    }
                    break;
            }

            // The ease is applied after the chain, in the same frame the tween is created. The
            // curve takes priority when useShowAnmation is set, and the Ease value is used
            // otherwise.
            if (tweener != null)
            {
                if (useShowAnmation)
                {
                    tweener.SetEase(showAnimationCurve);
                }
                else
                {
                    tweener.SetEase(showEase);
                }
            }

        }

        /// <summary>
        /// A null callBack keeps any callback already stored, so an earlier one still runs when
        /// this hide completes.
        /// </summary>
        public void PerformOnHideTweens(Action callBack = null)
        {
            if (callBack != null)
                OverCallBack = callBack;
            this.Hide();
        }
        /// <summary>
        /// Plays the hide leg. rootTarget is forced on so the hide animation is visible; TweenOver
        /// then calls SetActive, which deactivates it or keeps it on according to hideActive. The
        /// hide* timing, loop and ease fields replace the show ones, and no start event is fired.
        /// </summary>
        public void Hide()
        {

            LogInfo(Hide);

            if (rootTarget)
            {
                rootTarget.SetActive(true);
            }
            isShow = false;
            isHide = true;
            // Message sent after hideDelayTime, with the same destroyed-object guard as in Show.
            DOVirtual.DelayedCall(hideDelayTime, () =>
            {
                if (this != null)
                {
                    this.SendMessage("YILIUIHide", SendMessageOptions.DontRequireReceiver);
                }

            }, ignoreTimeScale);
            Tweener tweener = null;
            switch (tweenType)
            {
                case UITweenType.uiPosition:
                    {
                        if (!isTransfromPosition)
                        {
                            // Both conditions are needed. A relative tween has to start from the
                            // current value, and isHideFromTarget=false lets a half-finished show
                            // turn into a hide from wherever it is, without a jump.
                            if (!isRelated && isHideFromTarget)
                            {
                                GetRectTrandform().anchoredPosition3D = showTargetPosition;
                            }
                            // With isRelated, hidePosition is an offset: (0,-200,0) moves the
                            // object 200 units down from its current position.
                            tweener = GetRectTrandform().DOAnchorPos3D(hidePosition, hideTime).SetDelay(hideDelayTime).SetLoops(hideLoopTime, hideLoopType).SetUpdate(ignoreTimeScale).SetRelative(isRelated).OnComplete(TweenOver);
                            isTweening = true;
                        }
                        else
                        {
                            if (!isRelated && isHideFromTarget)
                            {
                                transform.localPosition = showTargetPosition;
                            }
                            tweener = transform.DOLocalMove(hidePosition, hideTime).SetDelay(hideDelayTime).SetLoops(hideLoopTime, hideLoopType).SetUpdate(ignoreTimeScale).SetRelative(isRelated).OnComplete(TweenOver);
                            isTweening = true;
                        }
                    }

                    break;
                case UITweenType.uiRotate:
                    {
                        if (!isRelated && isHideFromTarget)
                        {
                            // Jumping to the show target first gives the hide rotation a known
                            // starting angle when isHideFromTarget is set.
                            transform.localEulerAngles = showTargetAngle;
                        }
                        tweener = transform.DOLocalRotate(hideAngle, hideTime).SetDelay(hideDelayTime).SetLoops(hideLoopTime, hideLoopType).SetUpdate(ignoreTimeScale).SetRelative(isRelated).OnComplete(TweenOver);
                        isTweening = true;
                    }
                    break;
                case UITweenType.uiScale:
                    {
                        if (!isRelated && isHideFromTarget)
                        {
                            transform.localScale = showTargetScale;
                        }
                        tweener = transform.DOScale(hideScale, hideTime).SetDelay(hideDelayTime).SetLoops(hideLoopTime, hideLoopType).SetUpdate(ignoreTimeScale).SetRelative(isRelated).OnComplete(TweenOver);
                        isTweening = true;
                    }
                    break;
                case UITweenType.uiRectTransfrom:
                    {
                        if (!isRelated && isHideFromTarget)
                        {
                            GetRectTrandform().sizeDelta = showTargetSize;
                        }

                        tweener = GetRectTrandform().DOSizeDelta(hideSize, hideTime).SetDelay(hideDelayTime).SetLoops(hideLoopTime, hideLoopType).SetUpdate(ignoreTimeScale).SetRelative(isRelated).OnComplete(TweenOver);
                        isTweening = true;
                    }
                    break;
                case UITweenType.uiColor:
                    {

                        if (!isSprite)
                        {
                            if (!isRelated && isHideFromTarget)
                            {
                                GetImage().color = showTargetColor;
                            }

                            // The hide colour is a full RGBA value, so setting its alpha to 0
                            // fades the graphic out.
                            tweener = GetImage().DOColor(hideColor, hideTime).SetDelay(hideDelayTime).SetLoops(hideLoopTime, hideLoopType).SetUpdate(ignoreTimeScale).SetRelative(isRelated).OnComplete(TweenOver);
                            isTweening = true;
                        }
                        else
                        {
                            if (!isRelated && isHideFromTarget)
                            {
                                GetSpriteRender().color = showTargetColor;
                            }

                            tweener = GetSpriteRender().DOColor(hideColor, hideTime).SetDelay(hideDelayTime).SetLoops(hideLoopTime, hideLoopType).SetUpdate(ignoreTimeScale).SetRelative(isRelated).OnComplete(TweenOver);
                            isTweening = true;
                        }


                    }
                    break;
                case UITweenType.CanvasGroupAlpha:
                    {
                        // When there is no CanvasGroup, the tweener stays null, so the hide ease
                        // block below is skipped and TweenOver never runs for this call.
                        if (GetCanvasGroup())
                        {
                            if (!isRelated && isHideFromTarget)
                            {
                                GetCanvasGroup().alpha = showTargetAlpha;
                            }
                            tweener = GetCanvasGroup().DOFade(hideAlpha, hideTime).SetDelay(hideDelayTime).SetLoops(hideLoopTime, hideLoopType).SetUpdate(ignoreTimeScale).SetRelative(isRelated).OnComplete(TweenOver);
                            isTweening = true;
                        }
                    }
                    break;
                case UITweenType.FillAmount:
                    {
                        // Skips when there is no Image, leaving tweener null and isTweening
                        // unchanged.
                        if (GetUIImage())
                        {
                            if (!isRelated && isHideFromTarget)
                            {
                                GetUIImage().fillAmount = showTargetFillAmont;
                            }
                            tweener = GetUIImage().DOFillAmount(hideFillAmont, hideTime).SetDelay(hideDelayTime).SetLoops(hideLoopTime, hideLoopType).SetUpdate(ignoreTimeScale).SetRelative(isRelated).OnComplete(TweenOver);
                            isTweening = true;
                        }
                    }
                    break;
                case UITweenType.uiColorGradient:
                    {

                        if (!isRelated && isHideFromTarget)
                        {
                            GradientValue = showTargetColorGradient;
                        }

                        // Tweens currentGradient towards hideColorGradient under the same id as
                        // the show tween, so a Kill(this) in a snap method stops either one.
                        tweener = DOTween.To(() => this.currentGradient, x => this.currentGradient = x, this.hideColorGradient, this.hideTime).SetId(this).OnUpdate(() =>
                        {
                            this.UpdateCurrentGradientColorValue();
                        }).SetDelay(hideDelayTime).SetLoops(hideLoopTime, hideLoopType).SetUpdate(ignoreTimeScale).SetRelative(isRelated).OnComplete(TweenOver);
                        isTweening = true;


                    }
                    break;
            }

            // Hide uses its own curve and ease; the show ease settings have no effect here.
            if (tweener != null)
            {
                if (useHideAnmation)
                {
                    tweener.SetEase(hideAnimationgCurve);
                }
                else
                {
                    tweener.SetEase(hideEase);
                }
            }

        }


        /// <summary>
        /// Snaps at once to the show start values. It fires TweenStartEvent straight away, kills
        /// the running tween on the property, writes the start value, clears isTweening and calls
        /// SetActive. Killing comes first because a live tween would overwrite the value on its
        /// next update. A killed tween does not run OnComplete, so TweenOver and OverCallBack are
        /// skipped.
        /// </summary>
        public void SetShow()
        {
            LogInfo(SetShow);

            // The flags are set as for the hidden state, so SetActive below applies hideActive,
            // and a later show call with ingorePreState=false still plays.
            isHide = true;
            isShow = false;

            DoTweenStartEvent();
            switch (tweenType)
            {
                case UITweenType.uiPosition:
                    {
                        if (!isTransfromPosition)
                        {
                            // DOKill on the RectTransform stops the tweens whose target it is. The
                            // position shortcut tweens in Show and Hide use it, or the transform,
                            // as their target.
                            GetRectTrandform().DOKill();
                            GetRectTrandform().anchoredPosition3D = showStartPosition;
                        }
                        else
                        {
                            transform.DOKill();
                            transform.localPosition = showStartPosition;
                        }
                        isTweening = false;

                    }

                    break;
                case UITweenType.uiRotate:
                    {
                        transform.DOKill();
                        transform.localEulerAngles = showStartAngle;
                        isTweening = false;
                    }
                    break;
                case UITweenType.uiScale:
                    {
                        transform.DOKill();
                        transform.localScale = showStartScale;
                        isTweening = false;
                    }
                    break;
                case UITweenType.uiRectTransfrom:
                    {
                        // Static form of the same kill-by-target call: any sizeDelta tween on the
                        // RectTransform is stopped before the value is written.
                        DOTween.Kill(GetRectTrandform());
                        GetRectTrandform().sizeDelta = showStartSize;
                        isTweening = false;
                    }
                    break;
                case UITweenType.uiColor:
                    {
                        if (!isSprite)
                        {
                            DOTween.Kill(GetImage());
                            GetImage().color = showStartColor;
                            isTweening = false;
                        }
                        else
                        {
                            DOTween.Kill(GetSpriteRender());
                            GetSpriteRender().color = showStartColor;
                            isTweening = false;
                        }


                    }
                    break;
                case UITweenType.CanvasGroupAlpha:
                    {
                        if (GetCanvasGroup())
                        {
                            DOTween.Kill(GetCanvasGroup());
                            GetCanvasGroup().alpha = startAlpha;
                            isTweening = false;
                        }
                    }
                    break;
                case UITweenType.FillAmount:
                    {
                        if (GetUIImage())
                        {
                            DOTween.Kill(GetUIImage());
                            GetUIImage().fillAmount = startFillAmont;
                            isTweening = false;
                        }
                    }
                    break;
                case UITweenType.uiColorGradient:
                    {
                        // Gradient tweens carry this component as their id rather than a Unity
                        // component target, so they are killed by that id.
                        DOTween.Kill(this);
                        GradientValue = showStartColorGradient;
                        isTweening = false;

                    }
                    break;
            }
            // Runs after the value is written, so rootTarget's active state matches the new state.
            SetActive();
        }

        /// <summary>
        /// Snaps to the show target and marks the state as shown, as if Show had finished, but
        /// fires no event, runs no OverCallBack and does no chaining. SetActive then applies
        /// showActive. ToggleToState uses this for an instant show.
        /// </summary>
        public void SetTarget()
        {
            LogInfo(SetTarget);
            isShow = true;
            isHide = false;

            switch (tweenType)
            {
                case UITweenType.uiPosition:
                    {
                        if (!isTransfromPosition)
                        {
                            GetRectTrandform().DOKill();
                            GetRectTrandform().anchoredPosition3D = showTargetPosition;
                        }
                        else
                        {
                            transform.DOKill();
                            transform.localPosition = showTargetPosition;
                        }
                        isTweening = false;

                    }

                    break;
                case UITweenType.uiRotate:
                    {
                        transform.DOKill();
                        transform.localEulerAngles = showTargetAngle;
                        isTweening = false;
                    }
                    break;
                case UITweenType.uiScale:
                    {
                        transform.DOKill();
                        transform.localScale = showTargetScale;
                        isTweening = false;
                    }
                    break;
                case UITweenType.uiRectTransfrom:
                    {
                        DOTween.Kill(GetRectTrandform());
                        GetRectTrandform().sizeDelta = showTargetSize;
                        isTweening = false;
                    }
                    break;
                case UITweenType.uiColor:
                    {
                        if (!isSprite)
                        {
                            DOTween.Kill(GetImage());
                            GetImage().color = showTargetColor;
                            isTweening = false;
                        }
                        else
                        {
                            DOTween.Kill(GetSpriteRender());
                            GetSpriteRender().color = showTargetColor;
                            isTweening = false;
                        }


                    }
                    break;
                case UITweenType.CanvasGroupAlpha:
                    {
                        if (GetCanvasGroup())
                        {
                            DOTween.Kill(GetCanvasGroup());
                            GetCanvasGroup().alpha = showTargetAlpha;
                            isTweening = false;
                        }
                    }
                    break;
                case UITweenType.FillAmount:
                    {
                        if (GetUIImage())
                        {
                            DOTween.Kill(GetUIImage());
                            GetUIImage().fillAmount = showTargetFillAmont;
                            isTweening = false;
                        }
                    }
                    break;
                case UITweenType.uiColorGradient:
                    {
                        DOTween.Kill(this);
                        GradientValue = showTargetColorGradient;
                        isTweening = false;
                    }
                    break;
            }
            SetActive();
        }

        /// <summary>
        /// Snaps to the hide values and marks the state as hidden. TweenOverEvent fires before the
        /// value is written, but the OverCallBack and the chaining in TweenOver do not run.
        /// SetActive then applies hideActive, which can disable this component when rootTarget
        /// contains it.
        /// </summary>
        public void SetHide()
        {
            LogInfo(SetHide);
            isShow = false;
            isHide = true;


            // Listeners on this event see the property still at its old value, because the hide
            // value is written below.
            DoTweenOverEvent();

            switch (tweenType)
            {
                case UITweenType.uiPosition:
                    {
                        if (!isTransfromPosition)
                        {
                            GetRectTrandform().DOKill();
                            GetRectTrandform().anchoredPosition3D = hidePosition;
                        }
                        else
                        {
                            transform.DOKill();
                            transform.localPosition = hidePosition;
                        }
                        isTweening = false;
                    }

                    break;
                case UITweenType.uiRotate:
                    {
                        transform.DOKill();
                        transform.localEulerAngles = hideAngle;
                        isTweening = false;
                    }
                    break;
                case UITweenType.uiScale:
                    {
                        transform.DOKill();
                        transform.localScale = hideScale;
                        isTweening = false;
                    }
                    break;
                case UITweenType.uiRectTransfrom:
                    {
                        DOTween.Kill(GetRectTrandform());
                        GetRectTrandform().sizeDelta = hideSize;
                        isTweening = false;
                    }
                    break;
                case UITweenType.uiColor:
                    {
                        if (!isSprite)
                        {
                            DOTween.Kill(GetImage());
                            GetImage().color = hideColor;
                            isTweening = false;
                        }
                        else
                        {
                            DOTween.Kill(GetSpriteRender());
                            GetSpriteRender().color = hideColor;
                            isTweening = false;
                        }

                    }
                    break;
                case UITweenType.CanvasGroupAlpha:
                    {
                        if (GetCanvasGroup())
                        {
                            DOTween.Kill(GetCanvasGroup());
                            GetCanvasGroup().alpha = hideAlpha;
                            isTweening = false;
                        }
                    }
                    break;
                case UITweenType.FillAmount:
                    {
                        if (GetUIImage())
                        {
                            DOTween.Kill(GetUIImage());
                            GetUIImage().fillAmount = hideFillAmont;
                            isTweening = false;
                        }
                    }
                    break;
                case UITweenType.uiColorGradient:
                    {
                        DOTween.Kill(this);
                        GradientValue = hideColorGradient;
                        isTweening = false;
                    }
                    break;
            }
            SetActive();
        }

        //这里要注意的是回调方法尽量不要使用 参数 主要用于播放完成后调起方法使用
        public void ShowAllThisName()
        {
            // Acts only when this instance is not shown. ShowTween then shows every registered
            // instance with the same name, including ones already shown, because ingorePreState
            // defaults to true.
            if (!isShow)
            {
                ShowTween(tweenName);
            }
        }

        public void HideAllThisName()
        {
            // Same guard for hiding: it checks this instance only, and every instance with the
            // name is then hidden.
            if (!isHide)
            {
                HideTween(tweenName);
            }
        }


        /// <summary>
        /// 显示UI 通过ID查找
        /// </summary>
        public void ShowUIByName()
        {
            // Unconditional form of ShowAllThisName, with no check of this instance's own state.
            UITween.ShowTween(tweenName);
        }

        /// <summary>
        /// 隐藏UI 通过ID查找
        /// </summary>
        public void HideUIByName()
        {
            // Unconditional hide of every registered instance with this instance's name.
            UITween.HideTween(tweenName);
        }

        /// <summary>
        /// 设置显示状态 通过ID查找
        /// </summary>
        public void SetUIShowByName()
        {
            // Instant snap to the show start for every instance with this name. Values are written
            // at once, without tweening.
            UITween.SetTweenShow(tweenName);
        }

        public void SetUITargetByName()
        {
            // Instant snap to the show target for every instance with this name; no events fire.
            UITween.SetTweenTarget(tweenName);
        }

        public void SetUIHideByName()
        {
            // Instant snap to the hide values for every instance with this name; TweenOverEvent
            // fires once per instance.
            UITween.SetTweenHide(tweenName);
        }

        /// <summary>
        /// Completion handler for every Show and Hide tween. It runs and clears OverCallBack, fires
        /// TweenOverEvent, clears isTweening, applies rootTarget activity, and, if useTweenOverCall
        /// is set, starts the chained tweens for the leg that just ended.
        /// </summary>
        public void TweenOver()
        {
            if (OverCallBack != null)
            {
                OverCallBack();
                OverCallBack = null;
            }

            DoTweenOverEvent();
            isTweening = false;
            SetActive();
            // After Show or Hide, isShow and isHide are mutually exclusive, so at most one chain
            // branch runs. Example: with ShowOverNextIDToPlayer "B", a delay of 0.2 and
            // showOverIsUseShow true, every registered "B" is shown 0.2 s after this show ends.
            if (useTweenOverCall)
            {
                if (isShow)
                {
                    if (ShowOverNextIDToPlayer != string.Empty)
                    {
                        if (ShowOverNextIDToPlayerDelay != 0)
                        {
                            // The delayed call follows ignoreTimeScale. A zero delay makes the
                            // call directly inside this completion callback.
                            DOVirtual.DelayedCall(ShowOverNextIDToPlayerDelay, ShowOverPlayNextTween, ignoreTimeScale);
                        }
                        else
                        {
                            ShowOverPlayNextTween();
                        }
                    }
                }
                if (isHide)
                {
                    if (HideOverNextIDToPlayer != string.Empty)
                    {
                        if (HideOverNextIDToPlayerDelay != 0)
                        {
                            // The hide-leg delay also follows ignoreTimeScale. Any non-zero value,
                            // including a negative one, goes through DOVirtual.
                            DOVirtual.DelayedCall(HideOverNextIDToPlayerDelay, HideOverPlayNextTween, ignoreTimeScale);
                        }
                        else
                        {
                            HideOverPlayNextTween();
                        }
                    }
                }
            }
        }
        //通用等同于TweenStartEvent
        public void DoTweenStartEvent()
        {
            LogInfo(DoTweenStartEvent);
            // The null check covers an event field set to null at runtime or copied as null from a
            // prefab by PaterConfigureFromPrefabTween.
            if (TweenStartEvent != null)
            {
                TweenStartEvent.Invoke();
            }
        }
        public void DoTweenOverEvent()
        {
            // Shared by TweenOver and SetHide, so listeners cannot tell an animated hide from an
            // instant one.
            LogInfo(DoTweenOverEvent);
            if (TweenOverEvent != null)
            {
                TweenOverEvent.Invoke();
            }
        }
        void ShowOverPlayNextTween()
        {
            // Chain action after a show: showOverIsUseShow picks show or hide for the named
            // tweens. Both calls use ingorePreState true, so instances already in that state
            // replay their animation.
            if (showOverIsUseShow)
            {
                UITween.ShowTween(ShowOverNextIDToPlayer);
            }
            else
            {
                UITween.HideTween(ShowOverNextIDToPlayer);
            }
        }
        //NextIDToPlayer
        void HideOverPlayNextTween()
        {
            // Chain action after a hide, chosen by HideOverIsUseShow in the same way.
            if (HideOverIsUseShow)
            {
                UITween.ShowTween(HideOverNextIDToPlayer);
            }
            else
            {
                UITween.HideTween(HideOverNextIDToPlayer);
            }
        }


        /// <summary>
        /// Copies every configurable field and state flag from prefab onto target. The curves,
        /// gradient, events and callback are reference types, so target and prefab share the same
        /// instances afterwards, and editing one's curve keys or event listeners affects the other.
        /// rootTarget is remapped when the prefab points at itself.
        /// </summary>
        public static void PaterConfigureFromPrefabTween(UITween target, UITween prefab)
        {
            target.tweenType = prefab.tweenType;
            target.tweenName = prefab.tweenName;
            target.showTime = prefab.showTime;
            target.hideTime = prefab.hideTime;
            target.showDelayTime = prefab.showDelayTime;
            target.hideDelayTime = prefab.hideDelayTime;

            target.showEase = prefab.showEase;
            target.useShowAnmation = prefab.useShowAnmation;
            target.useHideAnmation = prefab.useHideAnmation;
            target.showAnimationCurve = prefab.showAnimationCurve;
            target.hideAnimationgCurve = prefab.hideAnimationgCurve;
            target.hideEase = prefab.hideEase;
            target.ignoreTimeScale = prefab.ignoreTimeScale;
            target.showLoopTime = prefab.showLoopTime;
            target.showLoopType = prefab.showLoopType;
            target.hideLoopTime = prefab.hideLoopTime;
            target.hideLoopType = prefab.hideLoopType;
            target.autoPlay = prefab.autoPlay;
            target.autoPlayThisID = prefab.autoPlayThisID;
            // The runtime flags isTweening, isShow and isHide are copied as well, so target starts
            // in the prefab's logical state.
            target.isTweening = prefab.isTweening;
            target.isRelated = prefab.isRelated;
            target.isTransfromPosition = prefab.isTransfromPosition;

            target.isSprite = prefab.isSprite;

            target.isShow = prefab.isShow;
            target.isHide = prefab.isHide;
            target.useTweenOverCall = prefab.useTweenOverCall;
            target.ShowOverNextIDToPlayer = prefab.ShowOverNextIDToPlayer;
            target.HideOverNextIDToPlayer = prefab.HideOverNextIDToPlayer;

            target.ShowOverNextIDToPlayerDelay = prefab.ShowOverNextIDToPlayerDelay;
            target.HideOverNextIDToPlayerDelay = prefab.HideOverNextIDToPlayerDelay;


            target.showOverIsUseShow = prefab.showOverIsUseShow;
            target.HideOverIsUseShow = prefab.HideOverIsUseShow;


            target.showStartPosition = prefab.showStartPosition;
            target.showTargetPosition = prefab.showTargetPosition;
            target.hidePosition = prefab.hidePosition;
            target.showStartAngle = prefab.showStartAngle;
            target.showTargetAngle = prefab.showTargetAngle;

            target.hideAngle = prefab.hideAngle;
            target.showStartScale = prefab.showStartScale;
            target.showTargetScale = prefab.showTargetScale;
            target.hideScale = prefab.hideScale;

            target.showStartSize = prefab.showStartSize;
            target.showTargetSize = prefab.showTargetSize;
            target.hideSize = prefab.hideSize;

            target.showStartColor = prefab.showStartColor;
            target.showTargetColor = prefab.showTargetColor;
            target.hideColor = prefab.hideColor;

            target.startAlpha = prefab.startAlpha;
            target.showTargetAlpha = prefab.showTargetAlpha;
            target.hideAlpha = prefab.hideAlpha;

            target.startFillAmont = prefab.startFillAmont;
            target.showTargetFillAmont = prefab.showTargetFillAmont;
            target.hideFillAmont = prefab.hideFillAmont;

            target.colorGradient = prefab.colorGradient;
            target.showStartColorGradient = prefab.showStartColorGradient;
            target.showTargetColorGradient = prefab.showTargetColorGradient;
            target.hideColorGradient = prefab.hideColorGradient;

            target.hideActive = prefab.hideActive;
            target.showActive = prefab.showActive;

            // If the prefab's rootTarget is the prefab's own GameObject, the target gets its own
            // GameObject instead. Any other root is shared as it is, and null stays null.
            target.rootTarget = prefab.rootTarget != null ? (prefab.rootTarget != prefab.gameObject ? prefab.rootTarget : target.gameObject) : null;

            target.OverCallBack = prefab.OverCallBack;

            target.TweenStartEvent = prefab.TweenStartEvent;
            target.TweenOverEvent = prefab.TweenOverEvent;
        }

        public void LogInfo(Action action)
        {
        }
        public void LogInfo(string eventName)
        {
        }

        /// <summary>
        /// Stores the live value for tweenType as the show start. CanvasGroupAlpha adds a
        /// CanvasGroup if there is none, and the colour modes read only when a Graphic or
        /// SpriteRenderer exists.
        /// </summary>
        public void UpdateShowStartValue()
        {
            switch (tweenType)
            {
                case UITweenType.uiPosition:
                    {
                        showStartPosition = GetPositionValue;
                    }

                    break;
                case UITweenType.uiRotate:
                    {
                        showStartAngle = GetRotationValue;
                    }
                    break;
                case UITweenType.uiScale:
                    {
                        showStartScale = GetScaleValue;
                    }
                    break;
                case UITweenType.uiRectTransfrom:
                    {
                        showStartSize = GetUiRectSizeValue;
                    }
                    break;
                case UITweenType.uiColor:
                    if (GetComponent<Graphic>() != null || GetComponent<SpriteRenderer>() != null)
                    {
                        showStartColor = GetColorValue;
                    }

                    break;
                case UITweenType.CanvasGroupAlpha:
                    {
                        CheckAndAddCanvasGroup();
                        // Reading AlphaValue is possible here only because the line above
                        // guarantees a CanvasGroup.
                        startAlpha = AlphaValue;
                    }
                    break;
                case UITweenType.FillAmount:
                    {
                        if (GetUIImage())
                        {
                            startFillAmont = FillAmountValue;
                        }
                    }
                    break;
                case UITweenType.uiColorGradient:
                    {
                        if (GetComponent<Graphic>() != null || GetComponent<SpriteRenderer>() != null)
                        {
                            hideColor = GetColorValue;
                        }

                        // Stores the current gradient position as the show start.
                        showStartColorGradient = currentGradient;
                    }
                    break;
            }
        }
        /// <summary>
        /// Same capture as UpdateShowStartValue, but into the show-target fields.
        /// </summary>
        public void UpdateTargetValue()
        {
            switch (tweenType)
            {
                case UITweenType.uiPosition:
                    {
                        showTargetPosition = GetPositionValue;
                    }

                    break;
                case UITweenType.uiRotate:
                    {
                        showTargetAngle = GetRotationValue;
                    }
                    break;
                case UITweenType.uiScale:
                    {
                        showTargetScale = GetScaleValue;
                    }
                    break;
                case UITweenType.uiRectTransfrom:
                    {
                        showTargetSize = GetUiRectSizeValue;
                    }
                    break;
                case UITweenType.uiColor:
                    if (GetComponent<Graphic>() != null || GetComponent<SpriteRenderer>() != null)
                    {
                        showTargetColor = GetColorValue;
                    }
                    break;
                case UITweenType.CanvasGroupAlpha:
                    {
                        CheckAndAddCanvasGroup();
                        showTargetAlpha = AlphaValue;
                    }
                    break;
                case UITweenType.FillAmount:
                    {
                        if (GetUIImage())
                        {
                            showTargetFillAmont = FillAmountValue;
                        }
                    }
                    break;
                case UITweenType.uiColorGradient:
                    {
                        if (GetComponent<Graphic>() != null || GetComponent<SpriteRenderer>() != null)
                        {
                            hideColor = GetColorValue;
                        }

                        showTargetColorGradient = currentGradient;
                    }
                    break;
            }
        }
        /// <summary>
        /// Same capture into the hide fields, which Hide tweens towards and SetHide snaps to.
        /// </summary>
        public void UpdateHideValue()
        {


            switch (tweenType)
            {
                case UITweenType.uiPosition:
                    {
                        hidePosition = GetPositionValue;
                    }

                    break;
                case UITweenType.uiRotate:
                    {
                        hideAngle = GetRotationValue;
                    }
                    break;
                case UITweenType.uiScale:
                    {
                        hideScale = GetScaleValue;
                    }
                    break;
                case UITweenType.uiRectTransfrom:
                    {
                        hideSize = GetUiRectSizeValue;
                    }
                    break;
                case UITweenType.uiColor:
                    if (GetComponent<Graphic>() != null || GetComponent<SpriteRenderer>() != null)
                    {
                        hideColor = GetColorValue;
                    }
                    break;
                case UITweenType.CanvasGroupAlpha:
                    {
                        CheckAndAddCanvasGroup();
                        hideAlpha = AlphaValue;
                    }
                    break;
                case UITweenType.FillAmount:
                    {
                        if (GetUIImage())
                        {
                            hideFillAmont = FillAmountValue;
                        }
                    }
                    break;
                case UITweenType.uiColorGradient:
                    {
                        if (GetComponent<Graphic>() != null || GetComponent<SpriteRenderer>() != null)
                        {
                            hideColor = GetColorValue;
                        }

                        hideColorGradient = currentGradient;
                    }
                    break;
            }
        }

        /// <summary>
        /// Batch forms call the single-instance method on each entry and skip null entries; the
        /// list itself must not be null.
        /// </summary>
        public static void UpdateShowStartValue(List<UITween> list)
        {
            for (int j = 0; j < list.Count; j++)
            {
                if (list[j] != null)
                {
                    list[j].UpdateShowStartValue();
                }
            }
        }

        public static void UpdateTargetValue(List<UITween> list)
        {
            for (int j = 0; j < list.Count; j++)
            {
                if (list[j] != null)
                {
                    list[j].UpdateTargetValue();
                }
            }
        }

        public static void UpdateHideValue(List<UITween> list)
        {
            for (int j = 0; j < list.Count; j++)
            {
                if (list[j] != null)
                {
                    list[j].UpdateHideValue();
                }
            }
        }

        /// <summary>
        /// Repaints each listed instance from its current gradient position, for example after
        /// currentGradient was changed directly.
        /// </summary>
        public static void UpdateCurrentGradientColorValue(List<UITween> list)
        {
            for (int j = 0; j < list.Count; j++)
            {
                if (list[j] != null)
                {
                    list[j].UpdateCurrentGradientColorValue();
                }
            }
        }

        /// <summary>
        /// Read-write despite the Get prefix. Position follows isTransfromPosition exactly as the
        /// uiPosition tweens do, so a captured value replays in the same space.
        /// </summary>
        public Vector3 GetPositionValue
        {
            get { return isTransfromPosition ? transform.localPosition : GetRectTrandform().anchoredPosition3D; }
            set
            {
                if (!isTransfromPosition)
                {
                    GetRectTrandform().anchoredPosition3D = value;
                }
                else
                {
                    transform.localPosition = value;
                }
            }
        }

        public Vector2 GetUiRectSizeValue
        {
            get { return GetRectTrandform().sizeDelta; }
            set { GetRectTrandform().sizeDelta = value; }
        }

        /// <summary>
        /// localEulerAngles reads back normalised angles between 0 and 360, so a rotation set as
        /// -90 is captured as 270.
        /// </summary>
        public Vector3 GetRotationValue
        {
            get { return transform.localEulerAngles; }
            set { transform.localEulerAngles = value; }
        }

        public Vector3 GetScaleValue
        {
            get { return transform.localScale; }
            set { transform.localScale = value; }
        }

        /// <summary>
        /// Same routing as uIComponentColor: SpriteRenderer when isSprite is set, Graphic
        /// otherwise.
        /// </summary>
        public Color GetColorValue
        {
            get { return isSprite ? GetSpriteRender().color : GetImage().color; }
            set
            {
                if (!isSprite)
                {
                    GetImage().color = value;
                }
                else
                {
                    GetSpriteRender().color = value;
                }
            }
        }
        /// <summary>
        /// Needs a CanvasGroup; the Update*Value methods call CheckAndAddCanvasGroup before reading
        /// it.
        /// </summary>
        public float AlphaValue
        {
            get { return GetCanvasGroup().alpha; }
            set { GetCanvasGroup().alpha = value; }
        }

        /// <summary>
        /// Needs an Image; the Update*Value methods check GetUIImage first.
        /// </summary>
        public float FillAmountValue
        {
            get { return GetUIImage().fillAmount; }
            set { GetUIImage().fillAmount = value; }
        }

        /// <summary>
        /// Write-only: it stores the position and repaints from the gradient at once.
        /// </summary>
        public float GradientValue
        {
            set
            {
                currentGradient = value;
                UpdateCurrentGradientColorValue();
            }
        }

        private static void AddTweenToList(UITween item)
        {
            if (!totalTweenList.Contains(item))
            {
                totalTweenList.Add(item);
            }
        }
        private static void RemoveTweenFromList(UITween item)
        {
            if (totalTweenList.Contains(item))
            {
                totalTweenList.Remove(item);
            }
        }


        /// <summary>
        /// True when any registered instance with this name has a tween running. A null or empty
        /// name, or a name with no enabled instance, gives false.
        /// </summary>
        public static bool GetIsTweening(string tweenId)
        {
            if (string.IsNullOrEmpty(tweenId))
            {
                return false;

            }
            for (int i = 0; i < totalTweenList.Count; i++)
            {
                if (totalTweenList[i].tweenName == tweenId)
                {
                    if (totalTweenList[i].isTweening)
                    {
                        return true;
                    }
                }
            }
            return false;
        }



        /// <summary>
        /// Name-based entry point for showing or hiding. showFlag picks the direction, and
        /// withoutTween picks an instant snap (SetTweenTarget or SetTweenHide) over a tween.
        /// ingorePreState is passed only to the tweened paths.
        /// </summary>
        public static void ToggleToState(string tweenName, bool showFlag, bool ingorePreState = true, bool withoutTween = false)
        {
            if (showFlag)
            {
                if (withoutTween)
                {
                    SetTweenTarget(tweenName);
                }
                else
                {
                    ShowTween(tweenName, ingorePreState);
                }
            }
            else
            {
                if (withoutTween)
                {
                    SetTweenHide(tweenName);
                }
                else
                {
                    HideTween(tweenName, ingorePreState);
                }
            }
        }

        /// <summary>
        /// Reference-based versions dispatch the same way through the params overload; the list
        /// must not be null.
        /// </summary>
        public static void ToggleToState(List<UITween> list, bool showFlag, bool ingorePreState = true, bool withoutTween = false)
        {
            ToggleToState(showFlag, ingorePreState, withoutTween, list.ToArray());
        }

        public static void ToggleToState(bool showFlag, bool ingorePreState, bool withoutTween, params UITween[] array)
        {
            if (showFlag)
            {
                if (withoutTween)
                {
                    SetTweenTarget(array);
                }
                else
                {
                    ShowTween(ingorePreState, array);
                }
            }
            else
            {
                if (withoutTween)
                {
                    SetTweenHide(array);
                }
                else
                {
                    HideTween(ingorePreState, array);
                }
            }
        }

        /// <summary>
        /// A null item is logged with the current time instead of throwing. With ingorePreState
        /// false, an instance already shown is left alone.
        /// </summary>
        public static void ShowTween(UITween item, bool ingorePreState = true)
        {
            if (item != null)
            {
                if (ingorePreState || !item.isShow)
                    item.Show();
            }
            else
            {
                Debug.LogError("Target Item is null. --> " + Time.time);
            }
        }

        /// <summary>
        /// Converts the list to an array and shows each name in turn.
        /// </summary>
        public static void ShowTween(List<string> list, bool ingorePreState = true)
        {
            ShowTween(ingorePreState, list.ToArray());
        }

        public static void ShowTween(bool ingorePreState, params string[] array)
        {
            for (int i = 0; i < array.Length; i++)
            {
                ShowTween(array[i], ingorePreState);
            }
        }

        /// <summary>
        /// Outside play mode the scene is searched with FindObjectsOfType, and every match is
        /// shown, ignoring ingorePreState. In play mode only registered, enabled instances are
        /// searched.
        /// </summary>
        public static void ShowTween(string tweenId, bool ingorePreState = true)
        {
            if (string.IsNullOrEmpty(tweenId))
            {
                return;
            }
            if (!Application.isPlaying)
            {
                UITween[] array = FindObjectsOfType<UITween>();
                for (int i = 0; i < array.Length; i++)
                {
                    if (array[i].tweenName == tweenId)
                    {
                        array[i].Show();
                    }
                }
            }
            else
            {
                // Matches are shown in registry order, which is the order in which the instances
                // were enabled.
                for (int i = 0; i < totalTweenList.Count; i++)
                {
                    if (totalTweenList[i].tweenName == tweenId)
                    {
                        if (ingorePreState || !totalTweenList[i].isShow)
                            totalTweenList[i].Show();
                    }
                }
            }
        }

        public static void ShowTween(List<UITween> list, bool ingorePreState = true)
        {
            ShowTween(ingorePreState, list.ToArray());
        }

        /// <summary>
        /// Null entries are skipped silently, unlike the single-item overload, which logs an error.
        /// </summary>
        public static void ShowTween(bool ingorePreState, params UITween[] array)
        {
            for (int i = 0; i < array.Length; i++)
            {
                if (array[i] != null)
                {
                    if (ingorePreState || !array[i].isShow)
                        array[i].Show();
                }
            }
        }



        /// <summary>
        /// Hide counterpart of ShowTween(UITween). With ingorePreState false, it skips an instance
        /// whose isHide is already set.
        /// </summary>
        public static void HideTween(UITween item, bool ingorePreState = true)
        {
            if (item != null)
            {
                if (ingorePreState || !item.isHide)
                    item.Hide();
            }
            else
            {
                Debug.LogError("Target Item is null. --> " + Time.time);
            }
        }

        public static void HideTween(List<string> list, bool ingorePreState = true)
        {
            HideTween(ingorePreState, list.ToArray());
        }

        public static void HideTween(bool ingorePreState, params string[] array)
        {
            for (int i = 0; i < array.Length; i++)
            {
                HideTween(array[i], ingorePreState);
            }
        }

        /// <summary>
        /// Mirror of ShowTween(string), testing isHide for ingorePreState.
        /// </summary>
        public static void HideTween(string tweenId, bool ingorePreState = true)
        {
            if (string.IsNullOrEmpty(tweenId))
            {
                return;
            }
            if (!Application.isPlaying)
            {
                UITween[] array = FindObjectsOfType<UITween>();
                for (int i = 0; i < array.Length; i++)
                {
                    if (array[i].tweenName == tweenId)
                    {
                        array[i].Hide();
                    }
                }
            }
            else
            {
                for (int i = 0; i < totalTweenList.Count; i++)
                {
                    if (totalTweenList[i].tweenName == tweenId)
                    {
                        if (ingorePreState || !totalTweenList[i].isHide)
                            totalTweenList[i].Hide();
                    }
                }
            }
        }

        public static void HideTween(List<UITween> list, bool ingorePreState = true)
        {
            HideTween(ingorePreState, list.ToArray());
        }

        /// <summary>
        /// Null entries are skipped silently; the others hide unless ingorePreState is false and
        /// they are already hidden.
        /// </summary>
        public static void HideTween(bool ingorePreState, params UITween[] array)
        {
            for (int i = 0; i < array.Length; i++)
            {
                if (array[i] != null)
                {
                    if (ingorePreState || !array[i].isHide)
                        array[i].Hide();
                }
            }
        }


        /// <summary>
        /// The snap helpers have no ingorePreState; they always write the values and never tween.
        /// </summary>
        public static void SetTweenShow(UITween item)
        {
            if (item != null)
            {
                item.SetShow();
            }
            else
            {
                Debug.LogError("Target Item is null. --> " + Time.time);
            }
        }

        public static void SetTweenShow(List<string> list)
        {
            SetTweenShow(list.ToArray());
        }

        public static void SetTweenShow(params string[] array)
        {
            for (int i = 0; i < array.Length; i++)
            {
                SetTweenShow(array[i]);
            }
        }

        public static void SetTweenShow(string tweenId)
        {
            if (string.IsNullOrEmpty(tweenId))
            {
                return;
            }
            // Outside play mode the loaded scene is searched, and each match is snapped to its
            // show start.
            if (!Application.isPlaying)
            {
                UITween[] array = FindObjectsOfType<UITween>();
                for (int i = 0; i < array.Length; i++)
                {
                    if (array[i].tweenName == tweenId)
                    {
                        array[i].SetShow();
                    }
                }
                array = FindObjectsOfType<UITween>();
                for (int i = 0; i < array.Length; i++)
                {
                    if (array[i].tweenName == tweenId)
                    {
                        array[i].SetShow();
                    }
                }
            }
            else
            {
                // In play mode the search covers the live registry of enabled instances.
                for (int i = 0; i < totalTweenList.Count; i++)
                {
                    if (totalTweenList[i].tweenName == tweenId)
                    {
                        totalTweenList[i].SetShow();
                    }
                }
            }
        }

        public static void SetTweenShow(List<UITween> list)
        {
            SetTweenShow(list.ToArray());
        }

        /// <summary>
        /// Null entries are skipped; each remaining instance snaps to its show start.
        /// </summary>
        public static void SetTweenShow(params UITween[] array)
        {
            for (int i = 0; i < array.Length; i++)
            {
                if (array[i] != null)
                {
                    array[i].SetShow();
                }
            }
        }

        public static void SetTweenTarget(UITween item)
        {
            if (item != null)
            {
                item.SetTarget();
            }
            else
            {
                Debug.LogError("Target Item is null. --> " + Time.time);
            }
        }

        public static void SetTweenTarget(List<string> list)
        {
            SetTweenTarget(list.ToArray());
        }

        public static void SetTweenTarget(params string[] array)
        {
            for (int i = 0; i < array.Length; i++)
            {
                SetTweenTarget(array[i]);
            }
        }

        /// <summary>
        /// Instant show by name: every match jumps to its show target and is marked as shown.
        /// </summary>
        public static void SetTweenTarget(string tweenId)
        {
            if (string.IsNullOrEmpty(tweenId))
            {
                return;
            }
            if (!Application.isPlaying)
            {
                UITween[] array = FindObjectsOfType<UITween>();
                for (int i = 0; i < array.Length; i++)
                {
                    if (array[i].tweenName == tweenId)
                    {
                        array[i].SetTarget();
                    }
                }
                array = FindObjectsOfType<UITween>();
                for (int i = 0; i < array.Length; i++)
                {
                    if (array[i].tweenName == tweenId)
                    {
                        array[i].SetTarget();
                    }
                }
            }
            else
            {
                for (int i = 0; i < totalTweenList.Count; i++)
                {
                    if (totalTweenList[i].tweenName == tweenId)
                    {
                        totalTweenList[i].SetTarget();
                    }
                }
            }
        }

        public static void SetTweenTarget(List<UITween> list)
        {
            SetTweenTarget(list.ToArray());
        }

        /// <summary>
        /// Each non-null entry jumps to its show target.
        /// </summary>
        public static void SetTweenTarget(params UITween[] array)
        {
            for (int i = 0; i < array.Length; i++)
            {
                if (array[i] != null)
                {
                    array[i].SetTarget();
                }
            }
        }

        public static void SetTweenHide(UITween item)
        {
            if (item != null)
            {
                item.SetHide();
            }
            else
            {
                Debug.LogError("Target Item is null. --> " + Time.time);
            }
        }

        public static void SetTweenHide(List<string> list)
        {
            SetTweenHide(list.ToArray());
        }

        public static void SetTweenHide(params string[] array)
        {
            for (int i = 0; i < array.Length; i++)
            {
                SetTweenHide(array[i]);
            }
        }

        /// <summary>
        /// Instant hide by name. Each match fires TweenOverEvent and then jumps to its hide values.
        /// </summary>
        public static void SetTweenHide(string tweenId)
        {
            if (string.IsNullOrEmpty(tweenId))
            {
                return;
            }
            if (!Application.isPlaying)
            {
                UITween[] array = FindObjectsOfType<UITween>();
                for (int i = 0; i < array.Length; i++)
                {
                    if (array[i].tweenName == tweenId)
                    {
                        array[i].SetHide();
                    }
                }
                array = FindObjectsOfType<UITween>();
                for (int i = 0; i < array.Length; i++)
                {
                    if (array[i].tweenName == tweenId)
                    {
                        array[i].SetHide();
                    }
                }
            }
            else
            {
                // Iterates a copy of the registry. SetHide can deactivate rootTarget, and an
                // instance disabled that way removes itself from totalTweenList in OnDisable,
                // which would shift the indices of the live list during the loop.
                UITween[] array = totalTweenList.ToArray();
                for (int i = 0; i < array.Length; i++)
                {
                    if (array[i].tweenName == tweenId)
                    {
                        array[i].SetHide();
                    }
                }
            }
        }

        public static void SetTweenHide(List<UITween> list)
        {
            SetTweenHide(list.ToArray());
        }

        /// <summary>
        /// Each non-null entry snaps to its hide values. rootTarget may be deactivated along the
        /// way.
        /// </summary>
        public static void SetTweenHide(params UITween[] array)
        {
            for (int i = 0; i < array.Length; i++)
            {
                if (array[i] != null)
                {
                    array[i].SetHide();
                }
            }
        }

    }
}
