using System;
using System.Collections.Generic;

namespace DragonBones
{
    /// <summary>
    /// 骨架类型
    /// - 当骨架播放器指向不明确目标时的默认目标类型。
    /// </summary>
    /// <version>DragonBones 5.0</version>
    /// <language>zh_CN</language>
    public enum ArmatureType
    {
        /**
         * @private
         */
        None = -1,
        /**
         * 骨架
         * @version DragonBones 3.0
         */
        Armature = 0,
        /// <summary>
        /// 影片剪辑
        /// </summary>
        /// <version>DragonBones 5.0</version>
        /// <language>zh_CN</language>
        MovieClip = 1,
        /// <summary>
        /// 舞台
        /// </summary>
        /// <version>DragonBones 5.0</version>
        /// <language>zh_CN</language>
        Stage = 2
    }
    /// <summary>
    /// 附加偏移
    /// </summary>
    /// <version>DragonBones 5.5</version>
    /// <version>zh_CN</version>
    public enum OffsetMode
    {
        /// <summary>
        /// 不附加偏移
        /// </summary>
        /// <version>DragonBones 5.5</version>
        /// <language>zh_CN</language>
        None,
        /// <summary>
        /// 附加偏移, 设置后不会替换原有骨骼偏移.
        /// </summary>
        /// <version>DragonBones 5.5</version>
        /// <language>zh_CN</language>
        Additive,
        /// <summary>
        /// 附加偏移, 设置后会替换原有骨骼偏移.
        /// </summary>
        /// <version>DragonBones 5.5</version>
        /// <language>zh_CN</language>
        Override
    }
    /// <summary>
    /// 显示对象类型
    /// </summary>
    /// <version>DragonBones 4.5</version>
    /// <language>zh_CN</language>
    public enum DisplayType
    {
        /// <version>DragonBones 5.0</version>
        /// <language>zh_CN</language>
        None = -1,
        /// <summary>
        /// 图片
        /// </summary>
        /// <version>DragonBones 5.0</version>
        /// <language>zh_CN</language>
        Image = 0,
        /// <summary>
        /// 骨骼
        /// </summary>
        /// <version>DragonBones 5.0</version>
        /// <language>zh_CN</language>
        Armature = 1,
        /// <summary>
        /// 网格
        /// </summary>
        /// <version>DragonBones 5.0</version>
        /// <language>zh_CN</language>
        Mesh = 2,
        /// <summary>
        /// 边界, 用于进行碰撞检测, 但不显示
        /// </summary>
        /// <version>DragonBones 5.0</version>
        /// <language>zh_CN</language>
        BoundingBox = 3,
        /// <summary>
        /// 路径, 用于做动画
        /// </summary>
        /// <version>DragonBones 5.0</version>
        /// <language>zh_CN</language>
        Path = 4
    }
    /// <summary>
    /// 边界盒类型
    /// - 边界行或许显示对象使用的顶点数据的类型。
    /// </summary>
    /// <version>DragonBones 5.0</version>
    /// <language>zh_CN</language>
    public enum BoundingBoxType
    {
        /// <summary>
        /// 无边界
        /// </summary>
        /// <version>DragonBones 5.0</version>
        /// <language>zh_CN</language>
        None = -1,
        /// <summary>
        /// 矩形边界
        /// </summary>
        /// <version>DragonBones 5.0</version>
        /// <language>zh_CN</language>
        Rectangle = 0,
        /// <summary>
        /// 椭圆边界
        /// </summary>
        /// <version>DragonBones 5.0</version>
        /// <language>zh_CN</language>
        Ellipse = 1,
        /// <summary>
        /// 多边形边界
        /// </summary>
        /// <version>DragonBones 5.0</version>
        /// <language>zh_CN</language>
        Polygon = 2
    }
    /// <summary>
    /// 动作类型
    /// - 帧事件所具有的动作类型。
    /// </summary>
    /// <version>DragonBones 3.0</version>
    /// <language>zh_CN</language>
    public enum ActionType
    {
        /// <summary>
        /// 动画播放
        /// </summary>
        /// <version>DragonBones 5.0</version>
        /// <language>zh_CN</language>
        Play = 0,
        /// <summary>
        /// 帧事件
        /// </summary>
        /// <version>DragonBones 5.0</version>
        /// <language>zh_CN</language>
        Frame = 10,
        /// <summary>
        /// 声音事件
        /// </summary>
        /// <version>DragonBones 5.0</version>
        /// <language>zh_CN</language>
        Sound = 11
    }
    /// <summary>
    /// 骨骼动画渐变模式
    /// </summary>
    /// <version>DragonBones 4.5</version>
    /// <language>zh_CN</language>
    public enum AnimationFadeOutMode
    {
        /// <summary>
        /// 不淡出骨骼动画
        /// </summary>
        /// <version>DragonBones 5.0</version>
        /// <language>zh_CN</language>
        None,
        /// <summary>
        /// 淡出同层次的骨骼动画
        /// </summary>
        /// <version>DragonBones 5.0</version>
        /// <language>zh_CN</language>
        SameLayer,
        /// <summary>
        /// 淡出同组的骨骼动画
        /// </summary>
        /// <version>DragonBones 5.0</version>
        /// <language>zh_CN</language>
        SameGroup,
        /// <summary>
        /// 淡出同层并且同组的骨骼动画
        /// </summary>
        /// <version>DragonBones 5.0</version>
        /// <language>zh_CN</language>
        SameLayerAndGroup,
        /// <summary>
        /// 淡出所有骨骼动画
        /// </summary>
        /// <version>DragonBones 5.0</version>
        /// <language>zh_CN</language>
        All,
        /// <summary>
        /// 不替换同名的骨骼动画
        /// </summary>
        /// <version>DragonBones 5.0</version>
        /// <language>zh_CN</language>
        Single
    }
    /// <summary>
    /// 动画淡入曲线类型
    /// </summary>
    /// <version>DragonBones 4.5</version>
    /// <language>zh_CN</language>
    public enum TweenType
    {
        /// <summary>
        /// 没有淡入效果
        /// </summary>
        /// <version>DragonBones 5.0</version>
        /// <language>zh_CN</language>
        None = 0,
        /// <summary>
        /// 线性淡入
        /// </summary>
        /// <version>DragonBones 5.0</version>
        /// <language>zh_CN</language>
        Line = 1,
        /// <summary>
        /// 曲线淡入
        /// </summary>
        /// <version>DragonBones 5.0</version>
        /// <language>zh_CN</language>
        Curve = 2,
        /// <summary>
        /// 二次淡入
        /// </summary>
        /// <version>DragonBones 5.0</version>
        /// <language>zh_CN</language>
        QuadIn = 3,
        /// <summary>
        /// 二次淡出
        /// </summary>
        /// <version>DragonBones 5.0</version>
        /// <language>zh_CN</language>
        QuadOut = 4,
        /// <summary>
        /// 二次淡入淡出
        /// </summary>
        /// <version>DragonBones 5.0</version>
        /// <language>zh_CN</language>
        QuadInOut = 5
    }
    /// <summary>
    /// 动画时间轴类型
    /// </summary>
    /// <version>DragonBones 5.0</version>
    /// <language>zh_CN</language>
    internal enum TweenState
    {
        /// <summary>
        /// 没有时间轴
        /// </summary>
        /// <version>DragonBones 5.0</version>
        /// <language>zh_CN</language>
        None = 0,
        /// <summary>
        /// 非循环时间轴
        /// </summary>
        /// <version>DragonBones 5.0</version>
        /// <language>zh_CN</language>
        Once = 1,
        /// <summary>
        /// 单次循环时间轴
        /// </summary>
        /// <version>DragonBones 5.0</version>
        /// <language>zh_CN</language>
        Always = 2
    }
    /**
     * @language zh_CN
     * 骨骼层混合类型
     * @version DragonBones 4.5
     */
    /**
     * @deprecated
     * @private
     */
    public enum SortingMode
    {
        /// <summary>
        /// 按照骨骼数据列表排序
        /// </summary>
        /// <version>DragonBones 5.0</version>
        /// <language>zh_CN</language>
        SortByZ = 0,
        /// <summary>
        /// 按照显示层次排序
        /// </summary>
        /// <version>DragonBones 5.0</version>
        /// <language>zh_CN</language>
        SortByOrder = 1
    }

    /// <summary>
    /// 线段裁剪区域编码
    /// </summary>
    internal enum OutCode
    {
        /// <summary>
        /// Bit flags, so a point beyond two edges ORs them: left and top give 1 | 4 = 5. Zero means
        /// inside, and two codes sharing any bit put a segment wholly outside.
        /// </summary>
        InSide = 0,
        Left = 1,
        Right = 2,
        Top = 4,
        Bottom = 8
    }

    /// <summary>
    /// 可推进时间的对象
    /// </summary>
    public interface IAnimatable
    {
        /// <summary>
        /// 推进时间
        /// </summary>
        void AdvanceTime(float passedTime);

        /// <summary>
        /// 所属的时钟
        /// </summary>
        WorldClock clock
        {
            // The clock that advances this object; AdvanceTime receives the time elapsed since the
            // last step.
            get;
            set;
        }
    }

    /// <summary>
    /// 事件监听委托
    /// </summary>
    public delegate void ListenerDelegate<T>(string type, T eventObject);

    /// <summary>
    /// 用于传递合并网络的便捷数据
    /// </summary>
    public struct CombineMeshInfo
    {
        /// <summary>
        /// Slot that draws the combined mesh for the listed slots.
        /// </summary>
        public UnitySlot proxySlot;
        /// <summary>
        /// Kept in step with slots, one combine entry per merged slot.
        /// </summary>
        public List<UnityEngine.CombineInstance> combines;
        public List<UnitySlot> slots;
    }

}
