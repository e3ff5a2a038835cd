-- 共用: 命中 (50% 加命中減迴避), 傷害, 一次攻擊的結果 (給 s_attack 用)
function s_hit(u, t)
  return sys_random(0, 100) < 50 + attr_hitablity(u) - attr_dodg(t)
end

function s_dmg(u, t, rate)
  local d = sys_random(attr_miniDmg(u), attr_maxDmg(u)) * rate / 100 - attr_armo(t)
  if d < 1 then d = 1 end
  return math.floor(d)
end

-- rate: 傷害百分比; str: 命中時的戰鬥訊息
function s_hurt(u, t, rate, str)
  if not s_hit(u, t) then
    return {update = "hp", dmg = 0, is_miss = "true", str = "miss"}
  end
  local d = s_dmg(u, t, rate)
  if sys_random(0, 100) < attr_critical(u) then
    return {update = "hp", dmg = -2 * d, is_critical = "true", str = "crit"}
  end
  return {update = "hp", dmg = -d, str = str}
end
