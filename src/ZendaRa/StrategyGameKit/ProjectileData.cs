/*
 * A serialized projectile row with launch, path, collision and knockback settings, plus two
 * methods that overwrite its degree from a start and an end point. ChangeSpeedAndDegree solves a
 * gravity arc that lands on the end point and also overwrites speed. ChangeDegreeAndRotation only
 * aims along the straight line between the points. Both keep their intermediate values in private
 * fields that every call overwrites.
 */
using UnityEngine;
using System;


/// <summary>
/// 弹道
/// </summary>
namespace ZendaRa.StrategyGameKit
{
    [Serializable]
    public class ProjectileData
    {
        public string id;

        public PathType pathType;

        public AttackTargetType attackTargetType;

        public AttackTeamType attackTeamType;

        public RotateType rotateType;

        public PassThroughType passThroughType;

        public Vector3 projectileOffset;

        public BoxType boxType;

        public Vector2 projectileBoxSize;

        public Vector2 particleOffset;

        public float degree;

        public float delayTime;

        public float distance;

        public float speed;

        public string resourcePath;

        public float particleLayerFactor;

        /// <summary>
        /// 伤害判定最大次数 避免子弹伤害无限
        /// </summary>
        public int damageLength;

        public string damageBoxs;

        public string toneId;

        public ParticleType launchEffectId;

        public float parentShiftTime;

        public float parentShift;

        public float gravityScale;

        public float rotationSpeed;

        public string remark;
        /// <summary>
        /// 击退 value需经过计算，1米为100
        /// </summary>
        public float recoil;

        public float recoilTime;

        public bool groundRemain;

        public bool bombTouchGround;

        private Vector3 vector;

        private float angle;

        private float deltaTheta;

        private float theta;
        //详见示意图
        private float yy;

        /*
         * 抛射体相关字段
         */
        //方向与水平面的临界角
        //如果当前角度大于该角度，这计算出来的子弹速度不会落到目标position
        //(这里实际计算出的位置只是目标的x坐标，而y坐标远远高于目标y坐标)
        private float criticalTheta;

        //重力变量
        private float g;

        //横向距离
        private float w;

        //俯视距离
        private float h;

        //横向速度
        private float velocityX;

        //竖直速度
        private float velocityY;

        //需要的速度
        private Vector2 velocity;

        /// <summary>
        /// 抛射弹道 修改速度和角度 着陆点一定
        /// </summary>
        /// <param name="startPoint">起始位置</param>
        /// <param name="endPoint">终点位置</param>
        /// <param name="BendFactor">弯曲系数（1-90f） 越大弯曲幅度越大</param>
        public void ChangeSpeedAndDegree(Vector3 startPoint, Vector3 endPoint, float BendFactor = 0.2f)
        {
            //1 预设始末点 计算方向向量
            vector = endPoint - startPoint;

            //2 设置旋转为投掷的方向，假设performer素材初始朝左，
            //所以用Vector3.left，根据和x-z平面的角度来旋转子弹
            angle = Vector3.Angle(new Vector3(vector.x, 0, vector.z), vector);
            //3 在求出的方向上增加或减少一定角度，增加减少角度的大小
            //影响子弹的弯曲程度，90度为直线运动
            deltaTheta = (90 - angle) * BendFactor;
            // theta moves angle toward 90 by the fraction BendFactor. For a level target (angle 0)
            // with BendFactor 0.2, deltaTheta is 18 and theta is 18.
            theta = angle + deltaTheta;
            /*
             * 4 yy为指定点和发射点的俯视图中的连线
             * 和横向夹角的tan值
             */
            yy = ((2 * startPoint.y - 2 * endPoint.y) * startPoint.x + (2 * endPoint.y * endPoint.x - 2 * startPoint.y * endPoint.x)) / ((startPoint.x - endPoint.x) * (startPoint.x - endPoint.x));
            yy = Mathf.Abs(yy);
            criticalTheta = Mathf.Atan(yy) * 180 / Mathf.PI;
            // g is the gravity magnitude as a positive number, for example 9.81 when
            // Physics2D.gravity.y is -9.81. w and h are the horizontal and vertical offsets to the
            // target.
            g = -Physics2D.gravity.y;
            w = endPoint.x - startPoint.x;
            h = endPoint.y - startPoint.y;
            //5 由物理知识求出初速度所需的速度（合力）
            if (w > 0)
            {
                // From x = vx t and y = vx tan(theta) t - g t²/2 at the target, vx² = g w² / (2 w
                // tan(theta) - 2h). With w 10, h 0 and theta 18, vx is about 12.29, vy about 3.99
                // and speed about 12.92. If the target lies above the line at theta, the root's
                // argument is negative and Mathf.Sqrt returns NaN.
                velocityX = Mathf.Sqrt(g * w * w / (2 * w * Mathf.Tan(theta * Mathf.PI / 180) - 2 * h));
                degree = theta;
            }
            else
            {
                velocityX = -Mathf.Sqrt(-g * w * w / (2 * w * Mathf.Tan(theta * Mathf.PI / 180) + 2 * h));
                degree = -theta;
            }
            //6 根据水平方向的速度求竖直方向的速度
            velocityY = velocityX * Mathf.Tan(theta * Mathf.PI / 180);
            velocity = new Vector2(velocityX, velocityY);
            // Only the magnitude is kept. It is written into the serialized speed field, replacing
            // this instance's configured speed.
            speed = velocity.magnitude;
        }

        /// <summary>
        /// 平射 修改角度 着陆点不定
        /// </summary>
        /// <param name="startPoint">起始位置</param>
        /// <param name="endPoint">终点位置</param>
        public void ChangeDegreeAndRotation(Vector3 startPoint, Vector3 endPoint)
        {
            // Vector3.Angle is unsigned (0 to 180), so for targets below the start it is mirrored
            // to 360 minus the angle. The result is the direction to the target, counterclockwise
            // from +x: from the origin, end (1,1) gives 45 and end (1,-1) gives 315.
            if (endPoint.y < startPoint.y)
            {
                degree = 360f - Vector3.Angle(startPoint - endPoint, Vector3.left);

            }
            else
            {
                degree = Vector3.Angle(startPoint - endPoint, Vector3.left);
            }

        }
    }
}
