/*
 * A gameplay camera driven by a small state machine. In Target it tracks an object every frame,
 * MoveTo jumps once to a fixed point and then drops to Idle, and Idle holds still. A screen shake
 * can be layered on top of any state: it swings the Y position back and forth and sets gamepad
 * vibration until its timer runs out. After the state and shake steps, X is clamped inside the
 * level, and the base update then rebuilds the view.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;

public class FollowerCamera : Camera
{
    /// <summary>
    /// Only Idle, Target and MoveTo are ever assigned. An unknown value falls through to the Idle
    /// branch in update.
    /// </summary>
    private enum State
    {
        kState_INVALID = -1,
        kState_Idle,
        kState_Target,
        kState_MoveTo
    }

    private CollidableObject m_target;
    private Vector3 m_targetPosition;
    private double m_moveVelocity;
    private State m_state;

    private bool m_isShaking;
    /// <summary>
    /// Counts down by dt each update, so the millis passed to shakeFor must use the same units as
    /// dt.
    /// </summary>
    private double m_shakeTimer;
    private float m_yVelocity;
    private bool m_yUpward;

    private float m_constVelocity;
    private float m_maxVelocity;

    public FollowerCamera(Vector3 position, CollidableObject target)
        : base(position)
    {
        m_isShaking = false;

        this.setTarget(target);
    }

    public void moveTo(Vector3 position, double velocity)
    {
        m_targetPosition = position;
        m_moveVelocity = velocity;
        m_state = State.kState_MoveTo;
    }

    public void setTarget(CollidableObject target)
    {
       
        // The target is stored even when it is null, and a null target puts the camera in Idle.
        if (null != (m_target = target))
        {
            m_state = State.kState_Target;
            // Centres X on the target. Subtracting the target's own Z sets the camera Z to zero,
            // and Y is overwritten on the next line.
            s_position = target.position - new Vector3(Game.kScreenWidth/2, Game.kScreenHeight, target.position.Z);
            float topY = target.collisionMax.Y - target.collisionMin.Y;
            // Raises the camera by the target's collision height. The extra Z/3 lift is only added
            // by update in the Target state.
            s_position.Y = target.position.Y - topY;
        }
        else
        {
            m_state = State.kState_Idle;
        }
    }

    public void shakeFor(float distance, double millis)
    {
        m_isShaking = true;
        m_shakeTimer = millis;
        m_yVelocity = 0;
        m_yUpward = true;
        // The shake step shrinks with distance. For example, 100 gives 20 with a peak of 80, while
        // 50 gives 40, which is capped to 30 with a peak of 120. A float distance of 0 yields
        // infinity, which the cap also turns into 30.
        m_constVelocity = 2000/distance;
        if (m_constVelocity > 30) {
            m_constVelocity = 30;
        }

        m_maxVelocity = m_constVelocity * 4;
    }

    public override void update(double dt)
    {
        switch (m_state)
        {
            case State.kState_Target:
                if (null != m_target)
                {
                    // Put the camera position in the level
                    s_position = m_target.position - new Vector3((Game.kScreenWidth / 2), (Game.kScreenHeight), m_target.position.Z);
                    
                    // Kind of a hack - but we can't be complaining now can we?
                    // Move the camera so the player/hand isn't touching the bottom of the screen
                    float topY = m_target.collisionMax.Y - m_target.collisionMin.Y;
                    s_position.Y = m_target.position.Y - topY;

                    s_position.Y -= (m_target.position.Z / 3); // Move up so we don't get so much of the ground
                }
                else
                {
                    m_state = State.kState_Idle;
                }
                break;

            case State.kState_MoveTo:
                // Jumps in a single update with the same centring and Z/3 lift as Target, then
                // drops to Idle so the camera stays there.
                s_position = m_targetPosition - new Vector3((Game.kScreenWidth / 2), (Game.kScreenHeight), m_targetPosition.Z);

                s_position.Y -= (m_targetPosition.Z / 3);
                m_state = State.kState_Idle;

                break;

            case State.kState_Idle:
            default:
                break;
        }

        if (m_isShaking)
        {
            // Vibration is sent again on every update while shaking, and set to zero on every
            // update otherwise.
            GamePad.SetVibration(Game.getGame().PlayerNum, 0.5f, 0.5f);
            m_shakeTimer -= dt;
            if (m_shakeTimer <= 0)
            {
                m_isShaking = false;
            }

            // In Target the position is rebuilt each frame, so the shake shows as a per-frame
            // offset. In Idle the offsets accumulate onto the position.
            s_position.Y += m_yVelocity;

            if (m_yUpward)
            {
                m_yVelocity += m_constVelocity;
            }
            else
            {
                m_yVelocity -= m_constVelocity;
            }
            // Velocity ramps by the step until it reaches plus or minus the peak, then reverses
            // direction, giving an oscillation.
            if (m_yVelocity >= m_maxVelocity)
            {
                m_yUpward = false;
            }
            else if (m_yVelocity <= -m_maxVelocity)
            {
                m_yUpward = true;
            }
			
			
        }
        else
        {
            GamePad.SetVibration(Game.getGame().PlayerNum, 0f, 0f);
        }

        // Setup bounds of up-scrolling camera so that black void is not seen
       if (s_position.X < Game.kScreenWidth / 2 - Game.kScreenWidth/2) {
        	s_position.X = Game.kScreenWidth / 2 - Game.kScreenWidth/2;
        }
        else if (s_position.X > LevelBase.levelWidth - Game.kScreenWidth / 2 - Game.kScreenWidth/2 ) {
         	s_position.X = LevelBase.levelWidth - Game.kScreenWidth / 2 - Game.kScreenWidth/2;
        }

        // Recalc the view matrix of this camera, as it's position has changed
        base.update(dt);
    }
}
