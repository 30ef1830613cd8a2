/*
 * Sweeps a capsule, box or sphere from the object's position along a direction each frame and
 * stores whether it hit, with the hit point, normal and collider. SetSkin subscribes one private
 * cast method to the collisionUpdate delegate according to shape, and Update invokes that
 * delegate. The public overloads run a single cast from any origin on demand. In the editor, the
 * selected object shows the shape at its start, an arrow along the sweep, and the shape at the
 * sweep's end.
 */
using UnityEngine;

public class EntityCaster : EntityTransform
{
    // 当たり判定を取る関数
    protected delegate void CollisionUpdate();

    // CollisionUpdateを切り替えるのに使用
    protected CollisionUpdate collisionUpdate;

    // コライダーの当たり判定を切り替える時に使用
    protected EntityShape previousSkinType;

    // コリジョンの情報
    public bool hit { get; protected set; }
    /// <summary>
    /// These are only meaningful while hit is true; on a miss SetInfo resets them to zero vectors
    /// and a null collider.
    /// </summary>
    public Vector3 hitPoint { get; protected set; }
    public Vector3 hitNormal { get; protected set; }
    public Collider hitCollider { get; protected set; }

    // 判定の距離
    [SerializeField]
    protected float distance;
    public float Distance{ get { return distance; } }

    // 判定の方向
    [SerializeField]
    protected Vector3 direction;

    // 判定の座標系
    [SerializeField]
    protected EntitySpace space;
    /// <summary>
    /// In Custom mode, Awake skips SetSkin, so no cast runs each frame until SetSkin or a public
    /// cast overload is called. GetDirection returns direction unchanged, as in World mode.
    /// </summary>
    public enum EntitySpace
    {
        World, // ワールド座標系
        Self, // ローカル座標系
        Custom, // カスタム。
    }

    // コライダーの形
    [SerializeField]
    protected EntityShape shape;

    // コライダーのレイヤーマスク
    [SerializeField]
    protected LayerMask layerMask;

    // 様々なコライダーの形
    [SerializeField]
    protected EntitySystem.Capsule capsule = new EntitySystem.Capsule();
    [SerializeField]
    protected EntitySystem.Box box = new EntitySystem.Box();
    [SerializeField]
    protected EntitySystem.Sphere sphere = new EntitySystem.Sphere();

    // デバッグをする時呼び出される
    protected void OnDrawGizmosSelected()
    {
        Gizmos.color = Color.grey;

        switch (shape)
        {
            case EntityShape.None: return;
            case EntityShape.Capsule: DrawCapsule(); break;
            case EntityShape.Box: DrawBox(); break;
            case EntityShape.Sphere: DrawSphere(); break;
        }
    }

    // 本クラスを継承している場合Awake()を呼ぶ
    protected virtual void Awake()
    {
        if (space == EntitySpace.Custom)
        {
            return;
        }

        SetSkin();
    }

    // 本クラスを継承している場合Update()を呼ぶ
    protected virtual void Update()
    {
        // The delegate stays null when shape is None, or in Custom mode before SetSkin is called.
        if (collisionUpdate == null)
        {
            return;
        }

        collisionUpdate();
    }

    // カプセルの形を描く
    private void DrawCapsule()
    {
        // The arrow is not normalized, so its length scales with direction's magnitude: a
        // direction of length 2 with a distance of 5 draws a 10-unit arrow.
        DebugX.DrawArrow(position, GetDirection() * distance, Color.green);

        var start = position + capsule.bottom;
        var end = position + capsule.top;

        DebugX.DrawCapsule(start, end, Color.gray, capsule.radius);
        // The yellow capsule marks where the shape ends up after sweeping the full distance.
        DebugX.DrawCapsule(start + GetDirection() * distance, end + GetDirection() * distance, Color.yellow, capsule.radius);
    }

    // 箱の形を描く
    private void DrawBox()
    {
        var offset = position + box.offset;
        Gizmos.DrawWireCube(offset, box.size);
        Gizmos.color = Color.green;
        DebugX.DrawArrow(offset, GetDirection() * distance, Color.green);
        Gizmos.DrawWireCube(offset + GetDirection() * distance, box.size);
    }

    // 球の形を描く
    private void DrawSphere()
    {
        var offset = position + sphere.offset;
        Gizmos.DrawWireSphere(offset, sphere.radius);
        Gizmos.color = Color.green;
        DebugX.DrawArrow(offset, GetDirection()* distance, Color.green);
        Gizmos.color = Color.yellow;
        Gizmos.DrawWireSphere(offset + GetDirection() * distance, sphere.radius);
    }

    // 当たり判定の種類を切り替える
    public void SetSkin()
    {
        // Removing the old handler first keeps at most one cast subscribed. Removing a handler
        // that was never added has no effect, so the first call is harmless. Calling this twice
        // with the same shape still leaves a single subscription.
        switch (previousSkinType)
        {
            case EntityShape.Box: collisionUpdate -= BoxCast; break;
            case EntityShape.Capsule: collisionUpdate -= CapsuleCast; break;
            case EntityShape.Sphere: collisionUpdate -= SphereCast; break;
        }

        switch (shape)
        {
            case EntityShape.Box: collisionUpdate += BoxCast; break;
            case EntityShape.Capsule: collisionUpdate += CapsuleCast; break;
            case EntityShape.Sphere: collisionUpdate += SphereCast; break;
        }
        
        // This records what the next call must unsubscribe. Changing shape without calling SetSkin
        // leaves the old cast running.
        previousSkinType = shape;
    }

    // コライダーにカプセルを使う
    private void CapsuleCast()
    {
        RaycastHit info;
        hit = capsule.Cast(position, GetDirection(), out info, distance, layerMask);
        SetInfo(info);
    }

    // コライダーに箱を使う
    private void BoxCast()
    {
        RaycastHit info;
        // Only the box cast takes the rotation, so the capsule and sphere casts ignore the
        // object's orientation.
        hit = box.Cast(position, GetDirection(), rotation, out info, distance, layerMask);
        SetInfo(info);
    }

    // コライダーに球を使う
    private void SphereCast()
    {
        RaycastHit info;
        hit = sphere.Cast(position, GetDirection() , out info, distance, layerMask);
        SetInfo(info);
    }

    // お好みで当たり判定の方法を。カプセル、ボックス、球が使える。
    public void CapsuleCast(Vector3 origin, Vector3 direction)
    {
        // This overwrites the serialized direction, so later per-frame casts and gizmos reuse it.
        // In Self mode it is treated as local again by GetDirection.
        this.direction = direction;
        RaycastHit info;
        hit = capsule.Cast(origin, direction, out info, distance, layerMask);
        SetInfo(info);
    }
    public void BoxCast(Vector3 origin, Vector3 direction)
    {
        this.direction = direction;
        RaycastHit info;
        hit = box.Cast(origin, direction, rotation, out info, distance, layerMask);
        SetInfo(info);
    }
    public void SphereCast(Vector3 origin, Vector3 direction)
    {
        this.direction = direction;
        RaycastHit info;
        hit = sphere.Cast(origin, direction, out info, distance, layerMask);
        SetInfo(info);
    }

    // コリジョンの情報をわかりやすい形で代入する
    protected virtual void SetInfo(RaycastHit info)
    {
        // hit must already be set by the caller, because it decides which branch runs.
        if (hit)
        {
            hitPoint = info.point;
            hitNormal = info.normal;
            hitCollider = info.collider;
        }
        else
        {
            hitPoint = Vector3.zero;
            hitNormal = Vector3.zero;
            hitCollider = null;
        }
    }

    // 方向ベクトルを取得(座標系に注意)
    public Vector3 GetDirection()
    {
        switch (space)
        {
            // For example, a local direction of (0,0,1) on an object turned 90 degrees about Y
            // becomes (1,0,0).
            case EntitySpace.Self: return transform.TransformDirection(direction);
            case EntitySpace.World: return direction;
        }

        // Custom reaches here and uses the vector as given.
        return direction;
    }
}
