-- 1001 爆破彈: 耗 SP (skill.xml sp), 傷害倍率依等級 (skill.xml json rate); SP 不足時改用普通攻擊
function s_check()
  if attr_sp(s_user[1]) < tonumber(attr_xml(sys_skill, "sp")) then
    return 2
  end
  return 1
end

function s_target()
  return s_enemyone
end

function s_attack(t)
  local u = s_user[1]
  return {
    {target = tostring(u), update = "sp", dmg = -tonumber(attr_xml(sys_skill, "sp"))},
    s_hurt(u, t, lv_data(sys_skill, sys_level, "rate"), "blast"),
  }
end
